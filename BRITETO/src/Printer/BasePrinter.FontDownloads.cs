/*
 * Sends a font file, or a user font, to the printer over currentPort in fixed-size packets, and
 * reports each stage through FireDownloadEvent. All three methods follow the same sequence. They
 * check the file and count packages, open the port only if it was closed, and send a start command
 * that must be answered with 0x4F 0x4B. They then stream packets made of a 10-byte header,
 * packageSize payload bytes and a 2-byte checksum, and each packet must be confirmed by a 12-byte
 * echo. The methods differ in the start command, the port initializer, the delay after the first
 * package and the trailing all-0xFF package. When CancelCommunication is set they end with false
 * and fire no completion event.
 */
using System;
using System.Text;
using System.Resources;
using System.Threading;
using BRITETO;
using BRITETO.Printer;
using BRITETO.ProvideBase;
using BRITETO.EntLib.Ports;
using BRITETO.EntLib.Ports.PortTypes;

namespace BRITETO.Printer
{
    /// <summary>
    ///  打印机对象基类
    /// </summary>
    public abstract partial class BasePrinter
    {
        /// <summary>
        /// 下载字库文件到打印机。
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <returns>下载是否成功</returns>
        public bool DownloadFonts(string fileName)
        {
            // A single event-args object is reused for every notification in this call. Each
            // FireDownloadEvent therefore sees fields left over from earlier stages unless they
            // are overwritten, and a handler that keeps the reference will see it change
            // afterwards.
            DownloadNoticeEventArgs e = new DownloadNoticeEventArgs();
            // 1. 判断文件是否存在
            if (string.IsNullOrEmpty(fileName) || !System.IO.File.Exists(fileName))
            {
                // A null, empty or nonexistent path is reported as an Error event with no
                // exception attached. The call ends here, before the port is touched or any
                // counting event is fired.
                e.EventType = DownloadNoticeEventType.Error;
                e.ErrorMessage = PrinterConfigure.ResourceMine.NoSelectedFiles;
                e.OccuredException = null;
                FireDownloadEvent(e);
                return false;
            }

            // 2. 准备工作
            int totalPackageCount = 0;  // 下载包数量
            long totalFileSize = 0;     // 下载文件大小
            // 2.1 计算下载的长度
            int packageSize = (GlobalConst.OnePackegIs1024.IndexOf(modelName + ",") >= 0) ? 1024 : 2048;
            long totalDownloadSize = 0; // 已经下载的文件大小
            bool ret = false;

            // Records whether the port was already open. Only when it was closed does this method
            // open it and later close it in finally, so a port the caller opened is left open.
            bool currentPortOpen = currentPort.IsOpen;

            // The file is opened here only to size the job; it is reopened later for streaming.
            // Example: a 5000-byte file with 2048-byte packages gives ceil(5000 / 2048) = 3
            // packages, while a 4096-byte file gives exactly 2.
            using (System.IO.FileStream fsDownload = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                totalPackageCount += Convert.ToInt32(Math.Ceiling(Convert.ToDouble(fsDownload.Length) / Convert.ToDouble(packageSize)));
                totalFileSize += fsDownload.Length;
            }
            // CountPackets announces one file, its byte size and its package count before any port
            // activity happens.
            e.EventType = DownloadNoticeEventType.CountPackets;
            e.FileCount = 1;
            e.TotalFileSize = totalFileSize;
            e.TotalPackageCount = totalPackageCount;
            FireDownloadEvent(e);

            // 3. 开始下载
            try
            {
                // 3.1 打开被下载井口
                e.EventType = DownloadNoticeEventType.OpenPort;
                FireDownloadEvent(e);

                if (!currentPortOpen)
                {
                    // InitPortForDownloadFonts runs only when the port was closed. The other two
                    // methods use InitPortForDownloadFontsTSC instead.
                    InitPortForDownloadFonts();
                }

                long downloadSize = 0;  // 当前文件已经完成的下载量
                byte[] netCmdReturn = null; // 返回值

                // 3.2 发开始下载命令
                ret = false;
                // testNum limits the start command to two attempts. The loop also stops as soon as
                // the acknowledgement arrives or cancellation is requested.
                int testNum = 0;
                e.EventType = DownloadNoticeEventType.StartDownload;
                FireDownloadEvent(e);
                do
                {
                    testNum++;
                    ret = false;
                    byte[] data;
                    // For AR5C a third byte is parsed from FontType as a decimal value from 0 to
                    // 255. A non-numeric or out-of-range FontType makes byte.Parse throw; this
                    // happens outside the inner try, so it goes to the outer catch and ends the
                    // call with an Error event.
                    if (ModelName == "AR5C")
                    {
                        data = new byte[3]{0x12,0x46,byte.Parse(FontType)};
                    }
                    else
                    {
                         data = new byte[2]{0x12,0x46};    
                    }
                    byte[] ret2 = new byte[2];

                    try
                    {
                        currentPort.WriteData(data, 0, data.Length);
                        // The 100 ms pause gives the printer time to answer before the two-byte
                        // read.
                        System.Threading.Thread.Sleep(100);
                        int n = 0;

                        // A timeout leaves n at 0, so the attempt counts as unanswered and the
                        // loop retries instead of failing.
                        try { n = this.ReadData(ref ret2, 0, 2); }
                        catch (TimeoutException) { }

                        // Success requires exactly two bytes, equal to 0x4F then 0x4B. A short
                        // read or any other pair is treated the same as no reply.
                        if (n == 2 && ret2[0] == 0x4F && ret2[1] == 0x4B)   // 下载命令被返回,完成反馈命令下载
                        {
                            ret = true;
                        }
                    }
                    catch (Exception exception)
                    {
                        // A failure other than a read timeout, such as a write error, is rethrown
                        // rather than retried, and it ends the download through the outer catch.
                        ret = false;
                        throw exception;
                    }
                } while (!ret && testNum < 2 && !CancelCommunication);
                // This throw is reached after two unanswered attempts, or when cancellation
                // stopped the loop before an acknowledgement. The outer catch reports it as an
                // Error event unless CancelCommunication is set.
                if (!ret)
                {
                    throw new ExceptionData(PrinterConfigure.ResourceMine.DownloadFontCodeError, ExceptionAction.All);
                }

                // 3.3 开始各个包的下载
                e.EventType = DownloadNoticeEventType.Downloading;
                e.TotalDownloadedSize = 0;
                e.TotalDownloadedPackageCount = 0;
                byte dataHeadLen = 10;  // 数据头协议长度,如下：
                // [0-3]：预先定义好的下载包头，4个字节数值分别为分别为 221 204 187 170
                // [4-7]：字库下载用途字段，当前下载的包数量编号，整数值类型
                // [8-9]：当前包中下载数据的长度值，短整数值类型
                byte checkSum = 2;  // 校验和占用空间
                // The packet buffer is allocated once and reused for every package: 10 header
                // bytes, packageSize payload bytes and 2 checksum bytes, for example 10 + 2048 + 2
                // = 2060. Bytes 0-3 are set here and never rewritten; everything from byte 4
                // onward is refreshed for each package.
                byte[] dataHead = new byte[dataHeadLen + packageSize + checkSum];
                dataHead[0] = 221;
                dataHead[1] = 204;
                dataHead[2] = 187;
                dataHead[3] = 170;
                for (int i = 4; i < dataHeadLen; i++) dataHead[i] = 0;
                // A normal reply is 12 bytes: an echo of the packet's first 8 bytes, two zero
                // bytes, and a 16-bit sum of reply bytes 0-9.
                netCmdReturn = new byte[12];

                // Returning here still runs finally, so a port this method opened is closed and
                // ClosePort is fired, but no completion event is sent.
                if (CancelCommunication)
                {
                    return false;
                }

                ret = false;
                using (var fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    // Here the count is a plain ceiling. A 4096-byte file at 2048 bytes per
                    // package sends exactly two full packages. An empty file sends none, which
                    // leaves ret false and ends with DownloadCompleteFailed.
                    int totalPackage = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(fileStream.Length)
                    / Convert.ToDouble(packageSize)));

                    // 3.3.1 发送开始下载的命
                    e.EventType = DownloadNoticeEventType.Downloading;
                    // Keeps only the text after the last backslash for display, so C:\fonts\a.bin
                    // becomes a.bin. A path with no backslash, or whose only backslash is the
                    // first character, is shown unchanged.
                    int sindex = fileName.LastIndexOf("\\");
                    e.CurrentFileName = (sindex > 0) ? fileName.Substring(sindex + 1) : fileName;
                    e.CurrentFileItemNo = 1;
                    e.CurrentFileSize = fileStream.Length;
                    e.CurrentFilePackageCount = totalPackage;
                    e.CurrentFilePackageNo = 0;
                    e.CurrentDownloadSize = 0;
                    FireDownloadEvent(e);

                    // leftDownLoadSize is reduced only when a full package is taken. That is
                    // enough, because a short remainder can only fall in the final package.
                    int leftDownLoadSize = (int)fileStream.Length;
                    downloadSize = 0;
                    // 3.3.2 分包下载
                    for (int i = 0; i < totalPackage; i++)
                    {
                        // Cancellation is polled before each package; returning here skips the
                        // completion event.
                        if (CancelCommunication)
                        {
                            return false;
                        }
                        int dataLen;
                        // Example with 2048-byte packages and a 5000-byte file: packages 0 and 1
                        // carry 2048 bytes each, leaving 904, so package 2 carries 904.
                        if (leftDownLoadSize >= packageSize)
                        {
                            dataLen = packageSize;
                            leftDownLoadSize -= dataLen;
                        }
                        else
                        {
                            dataLen = leftDownLoadSize;
                        }

                        // Resets everything from byte 8 to the end to 0xFF before reading. The
                        // unused tail of a short final package is therefore padded with 0xFF
                        // instead of keeping the previous package's data. Bytes 8-9 and the
                        // checksum are overwritten just below.
                        for (int j = dataHeadLen - 2; j < dataHead.Length; j++)
                        {
                            dataHead[j] = 0xFF;
                        }
                        //将最后不足1024的补0xff 
                        if (dataLen > 0)
                            fileStream.Read(dataHead, dataHeadLen, dataLen);

                        // 生成包头
                        ByteArrayUtility.Int32ToByteArray(i, dataHead, 4);
                        // Bytes 4-7 take the zero-based package index and bytes 8-9 the real
                        // payload length. The byte order is whatever ByteArrayUtility writes, and
                        // the printer must echo bytes 4-7 unchanged.
                        ByteArrayUtility.ShortToByteArray((short)dataLen, dataHead, 8);
                        // 计算当前包的校验和
                        int cs = 0;
                        // The sum covers the header and the whole payload, padding included.
                        // Masking to 16 bits at each step gives the same result as masking once at
                        // the end. The four fixed header bytes alone add 221 + 204 + 187 + 170 =
                        // 782.
                        for (int x = 0; x < dataHeadLen + packageSize; x++)
                        {
                            cs += dataHead[x];
                            cs &= 0xFFFF;
                        }
                        // Models in PT561_Serial send a fixed 0xFF 0xFF in place of the computed
                        // checksum. Their replies are also accepted without the bytes 8-11 check
                        // further down.
                        if (GlobalConst.PT561_Serial.Contains(ModelName + ","))
                        {
                            dataHead[dataHeadLen + packageSize] = 0xFF;
                            dataHead[dataHeadLen + packageSize + 1] = 0xFF;
                        }
                        else
                        {
                            // The (short) cast keeps the low 16 bits, so a sum above 32767 becomes
                            // a negative short with the same bit pattern.
                            ByteArrayUtility.ShortToByteArray((short)cs, dataHead, dataHeadLen + packageSize);
                        }
                        // 发送当前包给打印机,并接收打印机的返回 
                        int tryTimes = 0;
                        // The tryTimes++ < 3 test runs after each rejected reply, so a package is
                        // sent at most four times. Only a reply that arrives but fails validation
                        // is retried. A missing reply throws, and the rethrow below ends the whole
                        // download.
                        do
                        {
                            try
                            {
                                // 填写返回数据默认值
                                for (int x = 0; x < netCmdReturn.Length; x++)
                                {
                                    // The buffer is cleared because the read loop treats bytes 10
                                    // and 11 both being zero as "no reply yet". Stale bytes from
                                    // the previous reply would end the wait at once.
                                    netCmdReturn[x] = 0x00;
                                }
                                // The full buffer is sent every time, padding included, so the
                                // printer always receives 10 + packageSize + 2 bytes whatever
                                // dataLen is. Any extra wait happens only after package 0.
                                currentPort.WriteData(dataHead, 0, dataHeadLen + packageSize + checkSum);
                                // PT561加载字库
                                if (GlobalConst.PT561_Serial.Contains(ModelName + ",") && i == 0)
                                { System.Threading.Thread.Sleep(3000); }
                                else if (GlobalConst.PPTII_ADownloadFontsDelay.IndexOf(modelName + ",") >= 0 && i == 0)  // 第一个包发送后需等待（清扫字符缓冲区）
                                {
                                    // PT561_Serial models skip this branch because the 3000 ms
                                    // branch above is tested first, even if the model is also
                                    // listed in PPTII_ADownloadFontsDelay.
                                    System.Threading.Thread.Sleep(14000);
                                }
                                if (i == totalPackage - 1)
                                {
                                    // For the final package the reply buffer grows to 256 bytes
                                    // and stays that size on retries. The read loop still stops
                                    // once byte 10 or 11 becomes nonzero, so a 12-byte reply is
                                    // enough.
                                    netCmdReturn = new byte[256];
                                }
                                #region 接收打印机上传的数据情况
                                // 数据格式：5个协议头数据（8个字节）+当前下载包数量CS（2个字节）
                                // 如果校验失败则返回0x55 0xAA 0x15 0x51(4个字节）+当前包数量（（8个字节）+当前下载包数量CS（2个字节）
                                int readTemp = 0;
                                int readLen = 0;
                                // waitLength is how many bytes are still missing, and readLen is
                                // the offset where the next chunk will land.
                                int waitLength = netCmdReturn.Length;
                                int waitTime = 0;
                                // After this 30 ms pause the loop reads up to five times. Between
                                // reads it sleeps 20, 40, 60, 80 and 100 ms, about 300 ms in
                                // total, for as long as bytes 10 and 11 both stay zero.
                                Thread.Sleep(30);
                                do
                                {
                                    try
                                    {
                                        // A read may return fewer bytes than requested, so the
                                        // offsets advance by the count that actually arrived. A
                                        // TimeoutException is swallowed, which leaves the
                                        // sleep-and-poll logic to decide when to give up.
                                        readTemp = this.currentPort.ReadData(netCmdReturn, readLen, waitLength);
                                        readLen += readTemp;
                                        waitLength -= readTemp;
                                    }
                                    catch (TimeoutException)
                                    {
                                        // 超时后返回实际的长度
                                    }
                                    if (waitLength > 0 && netCmdReturn[11] == 0x00 && netCmdReturn[10] == 0x00)
                                    {
                                        Thread.Sleep(++waitTime * 20);
                                    }
                                } while (waitLength > 0 && netCmdReturn[11] == 0x00 &&
                                        netCmdReturn[10] == 0x00 && waitTime < 5 && !CancelCommunication);
                                // The reply is still empty after the fifth wait. The
                                // connection-error ExceptionData thrown here is passed on by the
                                // rethrow below, so this package is not tried again.
                                if (waitLength > 0 && netCmdReturn[11] == 0x00 && netCmdReturn[10] == 0x00)
                                {
                                    throw new ExceptionData(PrinterConfigure.ResourceMine.DownloadFontConnectError, ExceptionAction.All);
                                }
                                #endregion
                                // 校验返回包的长度和内容
                                ret = true;
                                // 判断当前包是否被打印机接收
                                for (int k = 0; k < 8; k++)
                                {
                                    // The reply must repeat bytes 0-7 exactly: the four fixed
                                    // header bytes and the 4-byte package index.
                                    if (netCmdReturn[k] != dataHead[k])
                                    {
                                        ret = false;
                                        break;
                                    }
                                }
                                // For PT561_Serial models acceptance rests on the 8-byte echo
                                // alone. Every other model also needs bytes 8-9 to be zero and a
                                // valid reply sum in bytes 10-11.
                                if (!GlobalConst.PT561_Serial.Contains(ModelName + ",")) //PT561没有校验值
                                {
                                    if (ret && netCmdReturn[8] == 0x00 && netCmdReturn[9] == 0x00)
                                    {
                                        // 判断发送给打印机的校验和是否与打印机自身求的校验和一致
                                        cs = 0;
                                        // This sum is taken over reply bytes 0-9, not over the
                                        // packet, with the low byte in 10 and the high byte in 11.
                                        // For package 0 the sum is 782 = 0x030E, so byte 10 must
                                        // be 0x0E and byte 11 0x03; package 1 gives 0x030F. A
                                        // valid sum is never zero, so a correct reply always ends
                                        // the wait loop.
                                        for (int k = 0; k < dataHeadLen; k++)
                                        {
                                            cs += netCmdReturn[k];
                                            cs &= 0xFFFF;
                                        }
                                        ret = netCmdReturn[10] == (cs & 0xFF) && netCmdReturn[11] == ((cs & 0xFF00) >> 8);
                                    }
                                    else
                                    {
                                        ret = false;
                                    }
                                }
                            }
                            catch (Exception exception)
                            {
                                // Any exception in this attempt, including the connection error,
                                // leaves the retry loop and ends the download.
                                ret = false;
                                throw exception;
                            }
                            if (ret)
                                break;
                        } while (tryTimes++ < 3 && !CancelCommunication);
                        // 包正确传送完毕
                        if (ret)
                        {
                            // 写入当前文件的完成包数量和完成的下载量
                            downloadSize += dataLen;

                            // The totals count real file bytes only, so padding is never reported.
                            // With a single file, downloadSize and totalDownloadSize stay equal.
                            totalDownloadSize += dataLen;

                            e.EventType = DownloadNoticeEventType.CompleteOnePacket;
                            // CurrentFilePackageNo is zero-based while TotalDownloadedPackageCount
                            // is a running count. After the last of 3 packages they read 2 and 3.
                            e.CurrentFilePackageNo = i;
                            e.CurrentDownloadSize = downloadSize;
                            e.TotalDownloadedSize = totalDownloadSize;
                            e.TotalDownloadedPackageCount++;
                            FireDownloadEvent(e);
                        }
                        else
                        {
                            // 此包重试后仍未被打印机接收：停止下载，按失败结束
                            break;
                        }

                    }
                }
            }
            catch (Exception exception)
            {
                // While CancelCommunication is set, any exception is swallowed here without an
                // Error event, and the method falls through to return false.
                if (!CancelCommunication)
                {
                    e.EventType = DownloadNoticeEventType.Error;
                    e.ErrorMessage = exception.Message;
                    e.OccuredException = exception;
                    FireDownloadEvent(e);
                    return false;
                }
            }
            finally
            {
                // The port is closed, and ClosePort fired, only if this call found it closed. This
                // also happens after an early return for cancellation.
                if (currentPort != null && !currentPortOpen)
                {
                    this.currentPort.ClosePort();
                    e.EventType = DownloadNoticeEventType.ClosePort;
                    FireDownloadEvent(e);
                }
            }
            // ret holds the outcome of the last package processed. It is true only if every
            // package was accepted, and false if one was rejected after all tries or if there were
            // no packages.
            if (!CancelCommunication)
            {
                e.EventType = ret ? DownloadNoticeEventType.DownloadCompleteSuccessful : DownloadNoticeEventType.DownloadCompleteFailed;
                e.TotalDownloadedSize = totalDownloadSize;
                FireDownloadEvent(e);
                return ret;
            }
            return false;
        }

        /// <summary>
        /// 下载冰井字库到打印机。
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <returns>下载是否成功</returns>
        public bool DownloadFontsTSC(string fileName,string FileType)
        {
            // Runs the same flow as DownloadFonts, with five differences. It uses another start
            // command and the TSC port initializer. It has a different first-package delay, always
            // computes the checksum, and adds an extra all-0xFF package. A FileType of
            // "TestPrintFile" changes both the start command and the delay.
            DownloadNoticeEventArgs e = new DownloadNoticeEventArgs();
            // 1. 判断文件是否存在
            if (string.IsNullOrEmpty(fileName) || !System.IO.File.Exists(fileName))
            {
                e.EventType = DownloadNoticeEventType.Error;
                e.ErrorMessage = PrinterConfigure.ResourceMine.NoSelectedFiles;
                e.OccuredException = null;
                FireDownloadEvent(e);
                return false;
            }

            // 2. 准备工作
            int totalPackageCount = 0;  // 下载包数量
            long totalFileSize = 0;     // 下载文件大小
            // 2.1 计算下载的长度
            int packageSize = (GlobalConst.OnePackegIs1024.IndexOf(modelName + ",") >= 0) ? 1024 : 2048;
            long totalDownloadSize = 0; // 已经下载的文件大小
            bool ret = false;

            // As in DownloadFonts, the port is closed in finally only if it was closed here.
            bool currentPortOpen = currentPort.IsOpen;

            using (System.IO.FileStream fsDownload = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                // This count is reported in CountPackets before the extra package is added. For a
                // file whose length is an exact multiple of the package size, TotalPackageCount is
                // therefore one lower than CurrentFilePackageCount.
                totalPackageCount += Convert.ToInt32(Math.Ceiling(Convert.ToDouble(fsDownload.Length) / Convert.ToDouble(packageSize)));
                totalFileSize += fsDownload.Length;
            }
            e.EventType = DownloadNoticeEventType.CountPackets;
            e.FileCount = 1;
            e.TotalFileSize = totalFileSize;
            e.TotalPackageCount = totalPackageCount;
            FireDownloadEvent(e);

            // 3. 开始下载
            try
            {
                // 3.1 打开被下载井口
                e.EventType = DownloadNoticeEventType.OpenPort;
                FireDownloadEvent(e);

                if (!currentPortOpen)
                {
                    // Uses the TSC port initializer, and only when the port was closed.
                    InitPortForDownloadFontsTSC();
                }

                long downloadSize = 0;  // 当前文件已经完成的下载量
                byte[] netCmdReturn = null; // 返回值

                // 3.2 发开始下载命令
                ret = false;
                int testNum = 0;
                e.EventType = DownloadNoticeEventType.StartDownload;
                FireDownloadEvent(e);
                do
                {
                    testNum++;
                    ret = false;
                    byte[] data;
                    byte[] ret2 = new byte[2];
                    // There are three start commands: a fixed byte sequence for "TestPrintFile",
                    // an ASCII command string for models in IsGDS, and another fixed byte sequence
                    // otherwise. IsGDS is searched for ModelName without a trailing comma, unlike
                    // the other model lists.
                    if (FileType == "TestPrintFile")
                    {
                        data = new byte[] { 0x5A, 0x5A, 0x5A, 0x55, 0x53, 0x45, 0x52, 0x44, 0x4C, 0x0D, 0x0A  } ;
                    }
                    else
                    {
                        if (GlobalConst.IsGDS.Contains(ModelName))
                        {
                            data = Encoding.GetEncoding("ASCII").GetBytes("\x1B\x1C& V1 do \"font_download\"\r\n");
                        }
                        else
                        {
                            data = new byte[] { 0x5A, 0x5A, 0x5A, 0x46, 0x4F, 0x4E, 0x54, 0x44, 0x4C, 0x20 };
                        }
                        
                    }
                    

                    try
                    {
                        currentPort.WriteData(data, 0, data.Length);
                        // Pauses 50 ms before reading the two-byte acknowledgement. This ReadData
                        // call passes 3 as an extra argument.
                        System.Threading.Thread.Sleep(50);
                        int n = 0;

                        try { 
                            n = this.ReadData(ref ret2, 0, 2, 3);
                        }
                        catch (TimeoutException) { }

                        if (n == 2 && ret2[0] == 0x4F && ret2[1] == 0x4B)   // 下载命令被返回,完成反馈命令下载
                        {
                            ret = true;
                        }
                    }
                    catch (Exception exception)
                    {
                        ret = false;
                        throw exception;
                    }
                } while (!ret && testNum < 2 && !CancelCommunication);
                if (!ret)
                {
                    // Two unanswered attempts, or cancellation before an acknowledgement, end here
                    // and are handled by the outer catch as in DownloadFonts.
                    throw new ExceptionData(PrinterConfigure.ResourceMine.DownloadFontCodeError, ExceptionAction.All);
                }

                // 3.3 开始各个包的下载
                e.EventType = DownloadNoticeEventType.Downloading;
                e.TotalDownloadedSize = 0;
                e.TotalDownloadedPackageCount = 0;
                byte dataHeadLen = 10;  // 数据头协议长度,如下：
                // [0-3]：预先定义好的下载包头，4个字节数值分别为分别为 221 204 187 170
                // [4-7]：字库下载用途字段，当前下载的包数量编号，整数值类型
                // [8-9]：当前包中下载数据的长度值，短整数值类型
                byte checkSum = 2;  // 校验和占用空间
                // Same packet layout as DownloadFonts: 10 header bytes, packageSize payload bytes
                // and 2 checksum bytes, with the fixed header written once.
                byte[] dataHead = new byte[dataHeadLen + packageSize + checkSum];
                dataHead[0] = 221;
                dataHead[1] = 204;
                dataHead[2] = 187;
                dataHead[3] = 170;
                for (int i = 4; i < dataHeadLen; i++) dataHead[i] = 0;
                netCmdReturn = new byte[12];

                if (CancelCommunication)
                {
                    return false;
                }

                ret = false;
                using (var fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    // Example at 1024 bytes per package: a 3000-byte file gives ceil(2.93) = 3
                    // packages. A 2048-byte file gives 2, plus 1 because 2048 % 1024 == 0. An
                    // empty file gives 0 + 1 = 1.
                    int totalPackage = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(fileStream.Length)
                    / Convert.ToDouble(packageSize)));
                    //如果文件大小正好是包大小的整数倍 则多传一包0xFF
                    if (fileStream.Length % packageSize == 0)
                        totalPackage += 1;

                    // 3.3.1 发送开始下载的命
                    e.EventType = DownloadNoticeEventType.Downloading;
                    int sindex = fileName.LastIndexOf("\\");
                    e.CurrentFileName = (sindex > 0) ? fileName.Substring(sindex + 1) : fileName;
                    e.CurrentFileItemNo = 1;
                    e.CurrentFileSize = fileStream.Length;
                    e.CurrentFilePackageCount = totalPackage;
                    e.CurrentFilePackageNo = 0;
                    e.CurrentDownloadSize = 0;
                    FireDownloadEvent(e);

                    // By the time the extra package is reached, leftDownLoadSize is already 0.
                    // dataLen then becomes 0 and no file bytes are read.
                    int leftDownLoadSize = (int)fileStream.Length;
                    downloadSize = 0;
                    // 3.3.2 分包下载
                    for (int i = 0; i < totalPackage; i++)
                    {
                        if (CancelCommunication)
                        {
                            return false;
                        }
                        int dataLen;
                        if (leftDownLoadSize >= packageSize)
                        {
                            dataLen = packageSize;
                            leftDownLoadSize -= dataLen;
                        }
                        else
                        {
                            dataLen = leftDownLoadSize;
                        }

                        // Clears from byte 8 onward to 0xFF. The extra package therefore carries a
                        // payload made entirely of 0xFF, with a length field of 0.
                        for (int j = dataHeadLen - 2; j < dataHead.Length; j++)
                        {
                            dataHead[j] = 0xFF;
                        }
                        //将最后不足1024的补0xff 
                        if (dataLen > 0)
                            fileStream.Read(dataHead, dataHeadLen, dataLen);

                        // 生成包头
                        ByteArrayUtility.Int32ToByteArray(i, dataHead, 4);
                        ByteArrayUtility.ShortToByteArray((short)dataLen, dataHead, 8);
                        // 计算当前包的校验和
                        int cs = 0;
                        // Example for the extra package at 1024 bytes with index 2: 782 + 2 + 1024
                        // × 255 = 261904, and 261904 & 0xFFFF = 0xFF10 (65296).
                        for (int x = 0; x < dataHeadLen + packageSize; x++)
                        {
                            cs += dataHead[x];
                            cs &= 0xFFFF;
                        }
                        // There is no PT561 branch here, so every model gets the computed
                        // checksum.
                        ByteArrayUtility.ShortToByteArray((short)cs, dataHead, dataHeadLen + packageSize);

                        // 发送当前包给打印机,并接收打印机的返回 
                        int tryTimes = 0;
                        do
                        {
                            try
                            {
                                // 填写返回数据默认值
                                for (int x = 0; x < netCmdReturn.Length; x++)
                                {
                                    netCmdReturn[x] = 0x00;
                                }

                                currentPort.WriteData(dataHead, 0, dataHeadLen + packageSize + checkSum);
                                // Only models in PPTII_ADownloadFontsDelay wait after package 0:
                                // 1000 ms for "TestPrintFile" and 14000 ms otherwise. Other
                                // models, and every later package, go straight to the reply read.
                                if (GlobalConst.PPTII_ADownloadFontsDelay.IndexOf(modelName + ",") >= 0 && i == 0)  // 第一个包发送后需等待（清扫字符缓冲区）
                                {
                                    //自检文件可以1秒 转换文件最少15S
                                    if (FileType == "TestPrintFile")
                                    { System.Threading.Thread.Sleep(1000); }
                                    else
                                    { System.Threading.Thread.Sleep(14000); }
                                }
                                if (i == totalPackage - 1)
                                {
                                    // The final package uses the 256-byte reply buffer; when an
                                    // extra package is sent, that is the all-0xFF package.
                                    netCmdReturn = new byte[256];
                                }
                                #region 接收打印机上传的数据情况
                                // 数据格式：5个协议头数据（8个字节）+当前下载包数量CS（2个字节）
                                //          如果校验失败则返回0x55 0xAA 0x15 0x51(4个字节）+当前包数量（（8个字节）+当前下载包数量CS（2个字节）
                                int readTemp = 0;
                                int readLen = 0;
                                int waitLength = netCmdReturn.Length;
                                int waitTime = 0;
                                // The pause here is 20 ms. The polling that follows matches
                                // DownloadFonts: up to five reads with sleeps of 20 to 100 ms
                                // between them.
                                Thread.Sleep(20);    
                                do
                                {
                                    try
                                    {
                                        readTemp = this.currentPort.ReadData(netCmdReturn, readLen, waitLength);
                                        readLen += readTemp;
                                        waitLength -= readTemp;
                                    }
                                    catch (TimeoutException)
                                    {

                                    }

                                    if (waitLength > 0 && netCmdReturn[11] == 0x00 && netCmdReturn[10] == 0x00)
                                    {
                                        Thread.Sleep(++waitTime * 20);
                                    }
                                } while (waitLength > 0 && netCmdReturn[11] == 0x00 &&
                                        netCmdReturn[10] == 0x00 && waitTime < 5 && !CancelCommunication);
                                if (waitLength > 0 && netCmdReturn[11] == 0x00 && netCmdReturn[10] == 0x00)
                                {
                                    throw new ExceptionData(PrinterConfigure.ResourceMine.DownloadFontConnectError, ExceptionAction.All);
                                }
                                #endregion
                                // 校验返回包的长度和内容
                                ret = true;
                                // 判断当前包是否被打印机接收
                                for (int k = 0; k < 8; k++)
                                {
                                    // The echo of bytes 0-7 must match the fixed header and the
                                    // package index.
                                    if (netCmdReturn[k] != dataHead[k])
                                    {
                                        ret = false;
                                        break;
                                    }
                                }
                                // Every model here must return zero bytes 8-9 and the reply sum of
                                // bytes 0-9 in bytes 10-11; there is no PT561 exception.
                                if (ret && netCmdReturn[8] == 0x00 && netCmdReturn[9] == 0x00)
                                {
                                    // 判断发送给打印机的校验和是否与打印机自身求的校验和一致
                                    cs = 0;
                                    for (int k = 0; k < dataHeadLen; k++)
                                    {
                                        cs += netCmdReturn[k];
                                        cs &= 0xFFFF;
                                    }
                                    ret = netCmdReturn[10] == (cs & 0xFF) && netCmdReturn[11] == ((cs & 0xFF00) >> 8);
                                }
                                else
                                {
                                    ret = false;
                                }
                            }
                            catch (Exception exception)
                            {
                                ret = false;
                                // Rethrowing ends the download instead of retrying this package.
                                throw exception;
                            }
                            if (ret)
                                break;
                        } while (tryTimes++ < 3 && !CancelCommunication);
                        // 包正确传送完毕
                        if (ret)
                        {
                            // 写入当前文件的完成包数量和完成的下载量
                            downloadSize += dataLen;

                            // The extra package adds 0 bytes, so totalDownloadSize ends equal to
                            // the file length. TotalDownloadedPackageCount, however, includes the
                            // extra package.
                            totalDownloadSize += dataLen;

                            e.EventType = DownloadNoticeEventType.CompleteOnePacket;
                            e.CurrentFilePackageNo = i;
                            e.CurrentDownloadSize = downloadSize;
                            e.TotalDownloadedSize = totalDownloadSize;
                            e.TotalDownloadedPackageCount++;
                            FireDownloadEvent(e);
                        }
                        else
                        {
                            // 此包重试后仍未被打印机接收：停止下载，按失败结束
                            break;
                        }

                    }
                }
            }
            catch (Exception exception)
            {
                // While cancelled, the exception is dropped without an Error event and the method
                // returns false below.
                if (!CancelCommunication)
                {
                    e.EventType = DownloadNoticeEventType.Error;
                    e.ErrorMessage = exception.Message;
                    e.OccuredException = exception;
                    FireDownloadEvent(e);
                    return false;
                }
            }
            finally
            {
                // Only a port this call opened is closed.
                if (currentPort != null && !currentPortOpen)
                {
                    this.currentPort.ClosePort();
                    e.EventType = DownloadNoticeEventType.ClosePort;
                    FireDownloadEvent(e);
                }
            }
            if (!CancelCommunication)
            {
                // Success requires every package, including the extra one, to have been accepted.
                e.EventType = ret ? DownloadNoticeEventType.DownloadCompleteSuccessful : DownloadNoticeEventType.DownloadCompleteFailed;
                e.TotalDownloadedSize = totalDownloadSize;
                FireDownloadEvent(e);
                return ret;
            }
            return false;
        }


        /// <summary>
        /// 下载自定义字库文件到打印机,仅冰井所有机型(GDIs除外)通用
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <param name="fontName">自定义字体文件名称及后缀长度</param>
        /// <returns>下载是否成功</returns>
        public bool DownloadUserFont(string fileName, string fontName)
        {
            // Uses the same packet rules as DownloadFontsTSC, with the extra all-0xFF package and
            // a checksum for every model. Its start command embeds fontName, and it waits 1000 ms
            // after the first package on every model.
            DownloadNoticeEventArgs e = new DownloadNoticeEventArgs();
            // 1. 判断文件是否存在
            if (string.IsNullOrEmpty(fileName) || !System.IO.File.Exists(fileName))
            {
                e.EventType = DownloadNoticeEventType.Error;
                e.ErrorMessage = PrinterConfigure.ResourceMine.NoSelectedFiles;
                e.OccuredException = null;
                FireDownloadEvent(e);
                return false;
            }

            // 2. 准备工作
            int totalPackageCount = 0;  // 下载包数量
            long totalFileSize = 0;     // 下载文件大小
            // 2.1 计算下载的长度
            int packageSize = (GlobalConst.OnePackegIs1024.IndexOf(modelName + ",") >= 0) ? 1024 : 2048;
            long totalDownloadSize = 0; // 已经下载的文件大小
            bool ret = false;

            bool currentPortOpen = currentPort.IsOpen;

            using (System.IO.FileStream fsDownload = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                // As in DownloadFontsTSC, this reported count leaves out the extra package added
                // for exact multiples.
                totalPackageCount += Convert.ToInt32(Math.Ceiling(Convert.ToDouble(fsDownload.Length) / Convert.ToDouble(packageSize)));
                totalFileSize += fsDownload.Length;
            }
            e.EventType = DownloadNoticeEventType.CountPackets;
            e.FileCount = 1;
            e.TotalFileSize = totalFileSize;
            e.TotalPackageCount = totalPackageCount;
            FireDownloadEvent(e);

            // 3. 开始下载
            try
            {
                // 3.1 打开被下载井口
                e.EventType = DownloadNoticeEventType.OpenPort;
                FireDownloadEvent(e);

                if (!currentPortOpen)
                {
                    // Uses the TSC port initializer, and only when the port was closed.
                    InitPortForDownloadFontsTSC();
                }

                long downloadSize = 0;  // 当前文件已经完成的下载量
                byte[] netCmdReturn = null; // 返回值

                // 3.2 发开始下载命令
                ret = false;
                int testNum = 0;
                e.EventType = DownloadNoticeEventType.StartDownload;
                FireDownloadEvent(e);
                do
                {
                    testNum++;
                    ret = false;
                    byte[] data;
                    byte[] ret2 = new byte[2];
                    // The command is rebuilt on each of the two attempts with fontName inserted
                    // between quotes. A null fontName concatenates as an empty string, and the
                    // ASCII encoding replaces characters outside ASCII with '?'.
                    data = Encoding.GetEncoding("ASCII").GetBytes("\x1B\x1C& V1 do \"userfont_download\"\"" + fontName + "\"\r\n");

                    try
                    {
                        currentPort.WriteData(data, 0, data.Length);
                        System.Threading.Thread.Sleep(50);
                        int n = 0;

                        try
                        {
                            // A timeout leaves n at 0, so the attempt counts as unanswered.
                            n = this.ReadData(ref ret2, 0, 2, 3);
                        }
                        catch (TimeoutException) { }

                        if (n == 2 && ret2[0] == 0x4F && ret2[1] == 0x4B)   // 下载命令被返回,完成反馈命令下载
                        {
                            ret = true;
                        }
                    }
                    catch (Exception exception)
                    {
                        ret = false;
                        throw exception;
                    }
                } while (!ret && testNum < 2 && !CancelCommunication);
                if (!ret)
                {
                    // Reached after two unanswered attempts or cancellation; the outer catch
                    // decides whether an Error event is fired.
                    throw new ExceptionData(PrinterConfigure.ResourceMine.DownloadFontCodeError, ExceptionAction.All);
                }

                // 3.3 开始各个包的下载
                e.EventType = DownloadNoticeEventType.Downloading;
                e.TotalDownloadedSize = 0;
                e.TotalDownloadedPackageCount = 0;
                byte dataHeadLen = 10;  // 数据头协议长度,如下：
                // [0-3]：预先定义好的下载包头，4个字节数值分别为分别为 221 204 187 170
                // [4-7]：字库下载用途字段，当前下载的包数量编号，整数值类型
                // [8-9]：当前包中下载数据的长度值，短整数值类型
                byte checkSum = 2;  // 校验和占用空间
                // Same 10 + packageSize + 2 buffer, with the fixed header written once.
                byte[] dataHead = new byte[dataHeadLen + packageSize + checkSum];
                dataHead[0] = 221;
                dataHead[1] = 204;
                dataHead[2] = 187;
                dataHead[3] = 170;
                for (int i = 4; i < dataHeadLen; i++) dataHead[i] = 0;
                netCmdReturn = new byte[12];

                if (CancelCommunication)
                {
                    return false;
                }

                ret = false;
                using (var fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    // Example at 2048 bytes per package: a 6144-byte file gives 3 packages, plus 1
                    // because 6144 % 2048 == 0, so 4 packages are sent and the last carries only
                    // 0xFF.
                    int totalPackage = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(fileStream.Length)
                    / Convert.ToDouble(packageSize)));
                    //如果文件大小正好是包大小的整数倍 则多传一包0xFF
                    if (fileStream.Length % packageSize == 0)
                        totalPackage += 1;

                    // 3.3.1 发送开始下载的命
                    e.EventType = DownloadNoticeEventType.Downloading;
                    int sindex = fileName.LastIndexOf("\\");
                    e.CurrentFileName = (sindex > 0) ? fileName.Substring(sindex + 1) : fileName;
                    e.CurrentFileItemNo = 1;
                    e.CurrentFileSize = fileStream.Length;
                    e.CurrentFilePackageCount = totalPackage;
                    e.CurrentFilePackageNo = 0;
                    e.CurrentDownloadSize = 0;
                    FireDownloadEvent(e);

                    // leftDownLoadSize shrinks only for full packages, so the extra package sees 0
                    // and reads nothing.
                    int leftDownLoadSize = (int)fileStream.Length;
                    downloadSize = 0;
                    // 3.3.2 分包下载
                    for (int i = 0; i < totalPackage; i++)
                    {
                        if (CancelCommunication)
                        {
                            return false;
                        }
                        int dataLen;
                        if (leftDownLoadSize >= packageSize)
                        {
                            dataLen = packageSize;
                            leftDownLoadSize -= dataLen;
                        }
                        else
                        {
                            dataLen = leftDownLoadSize;
                        }

                        // Pads the payload with 0xFF; for the extra package the whole payload is
                        // padding.
                        for (int j = dataHeadLen - 2; j < dataHead.Length; j++)
                        {
                            dataHead[j] = 0xFF;
                        }
                        //将最后不足1024的补0xff 
                        if (dataLen > 0)
                            fileStream.Read(dataHead, dataHeadLen, dataLen);

                        // 生成包头
                        ByteArrayUtility.Int32ToByteArray(i, dataHead, 4);
                        ByteArrayUtility.ShortToByteArray((short)dataLen, dataHead, 8);
                        // 计算当前包的校验和
                        int cs = 0;
                        // The checksum covers the header and the full padded payload, masked to 16
                        // bits.
                        for (int x = 0; x < dataHeadLen + packageSize; x++)
                        {
                            cs += dataHead[x];
                            cs &= 0xFFFF;
                        }
                        ByteArrayUtility.ShortToByteArray((short)cs, dataHead, dataHeadLen + packageSize);

                        // 发送当前包给打印机,并接收打印机的返回 
                        int tryTimes = 0;
                        do
                        {
                            try
                            {
                                // 填写返回数据默认值
                                for (int x = 0; x < netCmdReturn.Length; x++)
                                {
                                    netCmdReturn[x] = 0x00;
                                }

                                currentPort.WriteData(dataHead, 0, dataHeadLen + packageSize + checkSum);
                                // Every model waits 1000 ms after package 0 before reading the
                                // reply; later packages go straight to the 20 ms pause.
                                if (i == 0)
                                {
                                    System.Threading.Thread.Sleep(1000);
                                }
                                if (i == totalPackage - 1)
                                {
                                    // The final package reads into a 256-byte buffer, and the loop
                                    // stops once byte 10 or 11 is nonzero.
                                    netCmdReturn = new byte[256];
                                }
                                #region 接收打印机上传的数据情况
                                // 数据格式：5个协议头数据（8个字节）+当前下载包数量CS（2个字节）
                                //          如果校验失败则返回0x55 0xAA 0x15 0x51(4个字节）+当前包数量（（8个字节）+当前下载包数量CS（2个字节）
                                int readTemp = 0;
                                int readLen = 0;
                                int waitLength = netCmdReturn.Length;
                                int waitTime = 0;
                                // Up to five reads follow, with sleeps of 20 to 100 ms between
                                // them, until bytes 10 or 11 arrive.
                                Thread.Sleep(20);
                                do
                                {
                                    try
                                    {
                                        readTemp = this.currentPort.ReadData(netCmdReturn, readLen, waitLength);
                                        readLen += readTemp;
                                        waitLength -= readTemp;
                                    }
                                    catch (TimeoutException)
                                    {

                                    }

                                    if (waitLength > 0 && netCmdReturn[11] == 0x00 && netCmdReturn[10] == 0x00)
                                    {
                                        Thread.Sleep(++waitTime * 20);
                                    }
                                } while (waitLength > 0 && netCmdReturn[11] == 0x00 &&
                                        netCmdReturn[10] == 0x00 && waitTime < 5 && !CancelCommunication);
                                if (waitLength > 0 && netCmdReturn[11] == 0x00 && netCmdReturn[10] == 0x00)
                                {
                                    throw new ExceptionData(PrinterConfigure.ResourceMine.DownloadFontConnectError, ExceptionAction.All);
                                }
                                #endregion
                                // 校验返回包的长度和内容
                                ret = true;
                                // 判断当前包是否被打印机接收
                                for (int k = 0; k < 8; k++)
                                {
                                    // The reply must echo the fixed header bytes and the package
                                    // index.
                                    if (netCmdReturn[k] != dataHead[k])
                                    {
                                        ret = false;
                                        break;
                                    }
                                }
                                // Bytes 8-9 must be zero, and bytes 10-11 must hold the low and
                                // high bytes of the sum of reply bytes 0-9.
                                if (ret && netCmdReturn[8] == 0x00 && netCmdReturn[9] == 0x00)
                                {
                                    // 判断发送给打印机的校验和是否与打印机自身求的校验和一致
                                    cs = 0;
                                    for (int k = 0; k < dataHeadLen; k++)
                                    {
                                        cs += netCmdReturn[k];
                                        cs &= 0xFFFF;
                                    }
                                    ret = netCmdReturn[10] == (cs & 0xFF) && netCmdReturn[11] == ((cs & 0xFF00) >> 8);
                                }
                                else
                                {
                                    ret = false;
                                }
                            }
                            catch (Exception exception)
                            {
                                ret = false;
                                // Any exception here ends the download rather than triggering
                                // another try.
                                throw exception;
                            }
                            if (ret)
                                break;
                        } while (tryTimes++ < 3 && !CancelCommunication);
                        // 包正确传送完毕
                        if (ret)
                        {
                            // 写入当前文件的完成包数量和完成的下载量
                            downloadSize += dataLen;

                            // The totals count file bytes only, so padding and the extra package
                            // add nothing.
                            totalDownloadSize += dataLen;

                            e.EventType = DownloadNoticeEventType.CompleteOnePacket;
                            e.CurrentFilePackageNo = i;
                            e.CurrentDownloadSize = downloadSize;
                            e.TotalDownloadedSize = totalDownloadSize;
                            e.TotalDownloadedPackageCount++;
                            FireDownloadEvent(e);
                        }
                        else
                        {
                            // 此包重试后仍未被打印机接收：停止下载，按失败结束
                            break;
                        }

                    }
                }
            }
            catch (Exception exception)
            {
                // While cancelled, errors are dropped and the method returns false without an
                // Error event.
                if (!CancelCommunication)
                {
                    e.EventType = DownloadNoticeEventType.Error;
                    e.ErrorMessage = exception.Message;
                    e.OccuredException = exception;
                    FireDownloadEvent(e);
                    return false;
                }
            }
            finally
            {
                // Closes the port only if this call opened it, then fires ClosePort.
                if (currentPort != null && !currentPortOpen)
                {
                    this.currentPort.ClosePort();
                    e.EventType = DownloadNoticeEventType.ClosePort;
                    FireDownloadEvent(e);
                }
            }
            if (!CancelCommunication)
            {
                // The final event reports success only if the last package processed was accepted,
                // which requires every earlier package to have been accepted too.
                e.EventType = ret ? DownloadNoticeEventType.DownloadCompleteSuccessful : DownloadNoticeEventType.DownloadCompleteFailed;
                e.TotalDownloadedSize = totalDownloadSize;
                FireDownloadEvent(e);
                return ret;
            }
            return false;
        }
    }
}
