/*
 * Downloads a file to the printer over the current port using one of three protocols. Progress
 * goes through FireDownloadEvent with a single DownloadNoticeEventArgs that is updated and fired
 * again at each stage: CountPackets, OpenPort, StartDownload, Downloading, and CompleteOnePacket
 * per piece. After that comes ClosePort when the method closed the port, then
 * DownloadCompleteSuccessful or Error on paths that reach the end. DownloadWebPage sends
 * fixed-size framed packets, each checked against a 12-byte reply. DownloadHeadFile and
 * DownloadGeneral walk files of header-plus-data records and await one reply byte per record.
 * Exceptions become an Error event and false unless CancelCommunication is set.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Threading;
using BRITETO.EntLib.Ports;
using BRITETO.ProvideBase;

namespace BRITETO.Printer
{
    public abstract partial class BasePrinter 
    {
    #region 全局方法和成员定义
        /// <summary>
        /// 下载网页文件
        /// </summary>
        /// <param name="fileName">文件名称</param>
        public bool DownloadWebPage(string fileName)
        {
            //如果文件不存在，则引发文件通知事件
            DownloadNoticeEventArgs e = new DownloadNoticeEventArgs();
            // A null, empty or missing path fires a single Error event with NoSelectedFiles and
            // returns false before the port is touched.
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
            {
                e.EventType = DownloadNoticeEventType.Error;
                e.ErrorMessage = Printer.PrinterConfigure.ResourceMine.NoSelectedFiles;
                e.OccuredException = null;
                FireDownloadEvent(e);
                return false;
            }

            //------------开始统计下载对象总数和下载数据总大小------------
            int totalPackageCount = 0;
            long totalFileSize = 0;
            // Packets are 1024 bytes when the model name followed by a comma appears in
            // OnePackegIs1024, and 2048 bytes otherwise.
            int bufferSize = (GlobalConst.OnePackegIs1024.IndexOf(modelName + ",") >= 0) ? 1024 : 2048;
         
            using (FileStream entity1 = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                /*字库 或者 图片文件大小按照1024字节一包为单位进行计算*/
                totalPackageCount += Convert.ToInt32(Math.Ceiling(Convert.ToDouble(entity1.Length) / Convert.ToDouble(bufferSize)));  //已下载的字节总数
                totalFileSize += entity1.Length;  //已下载的文件总字节数
            }

            e.EventType = DownloadNoticeEventType.CountPackets;
            e.FileCount = 1;
            e.TotalFileSize = totalFileSize;
            e.TotalPackageCount = totalPackageCount;
            FireDownloadEvent(e);
            //------------结束统计下载对象总数和下载数据总大小------------

            //已下载的总字节数
            long totalDownloadedSize = 0;

            //初始化通讯连接数据信息
            //初始化打印机端口
            bool bl_InitStatus = false;
            // Records whether the caller opened the port. Only when it was closed is the port
            // prepared below, and only then does finally close it again.
            bool bl_OepnedStatus = currentPort.IsOpen;

            try
            {
                e.EventType = DownloadNoticeEventType.OpenPort;
                FireDownloadEvent(e);

                //初始化端口信息：IP则设置为打印机的IP地址
                if (!bl_OepnedStatus)
                {
                    InitPortForDownloadFonts();
                }

                long downloadedSize = 0;

                //初始化数据
                #region 下载前的准备工作

                //开始进行下载前的初始化通讯命令，如果在通讯错误，则最多重试2次进行通讯。
                byte[] data = null;
                int testNum = 0; //默认值,尝试通讯次数
                
                e.EventType = DownloadNoticeEventType.StartDownload;
                FireDownloadEvent(e);
                // Handshake: the two-byte status request is sent up to twice and passes only when
                // exactly two bytes come back as 0x4F then 0x4B. A TimeoutException from the read
                // counts as no reply. Any other exception leaves the loop at once and ends the
                // download through the outer catch, and cancellation also stops the loop.
                do
                {
                    testNum++;
                    bl_InitStatus = false;
                    byte[] sendData = new byte[] { 0x12, 0x4F };  //获取系统状态命令
                    byte[] receiveData = new byte[2];

                    try
                    {
                        this.currentPort.WriteData(sendData, 0, 2);
                        int readCount = 0;

                        try
                        {
                            readCount = this.ReadData(ref receiveData, 0, 2);    //接收数据
                        }
                        catch (TimeoutException)
                        {
                        }

                        if ((readCount == 2) && (receiveData[0] == 0x4F) && (receiveData[1] == 0x4B))
                        {
                            bl_InitStatus = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        bl_InitStatus = false;
                        throw ex;
                    }
                    
                } while (!bl_InitStatus && testNum < 2 && !this.CancelCommunication);   //如果成功或者达到尝试最大次数（2次）或者用户取消操作，则退出循环

                //如果在初始化通讯命令时出现错误，则退出函数
                if (!bl_InitStatus)
                {
                    // Also reached after a cancelled handshake. In that case the outer catch fires
                    // no event, and false is returned at the end.
                    throw new ExceptionData(Printer.PrinterConfigure.ResourceMine.DownloadFontCodeError, ExceptionAction.All);
                }
                #endregion

                //开始开启读下载对象文件进行下载(一版是一次读取1024个字节的数据进行下载，但网页可以一次读取2048个字节进行下载)

                #region 开始下载
                e.EventType = DownloadNoticeEventType.Downloading;
                e.TotalDownloadedSize = 0;
                e.TotalDownloadedPackageCount = 0;

                // Frame layout: bytes 0-3 are the fixed marker DD CC BB AA, bytes 4-7 the packet
                // index, bytes 8-9 the data length, then a bufferSize data area and a 2-byte
                // checksum. With 2048 the frame is 2060 bytes, and it is always sent whole.
                byte pos = 10;
                byte tailSize = 2;
                byte[] sendDataBuffer = new byte[pos + bufferSize + tailSize];  
                sendDataBuffer[0] = 0xDD;
                sendDataBuffer[1] = 0xCC;
                sendDataBuffer[2] = 0xBB;
                sendDataBuffer[3] = 0xAA;
                for (int i = 4; i < pos; i++)
                {
                    sendDataBuffer[i] = 0;
                }
                // Receives the 12-byte reply expected for each packet.
                data = new byte[12];

                if (CancelCommunication) return false;
                bl_InitStatus = false;
                using (FileStream entity = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    //单文件下载总包数
                    int packetCount = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(entity.Length) / Convert.ToDouble(bufferSize)));
                    // An extra packet is added when the length is an exact multiple, so the last
                    // packet then carries 0 data bytes. For example, 4096 bytes at 2048 gives
                    // 2048, 2048, 0; 5000 bytes gives 2048, 2048, 904; and an empty file sends one
                    // empty packet.
                    if ((entity.Length % bufferSize) == 0) packetCount++;

                    e.EventType = DownloadNoticeEventType.Downloading;
                    int sindex = fileName.LastIndexOf("\\");
                    // Only the part after the last backslash is reported; a path starting with a
                    // backslash is kept whole.
                    e.CurrentFileName = (sindex > 0) ? fileName.Substring(sindex+1) : fileName;
                    e.CurrentFileItemNo = 1;
                    e.CurrentFileSize = entity.Length;
                    e.CurrentFilePackageCount = packetCount;
                    e.CurrentFilePackageNo = 0;
                    e.CurrentDownloadSize = 0;
                    FireDownloadEvent(e);

                    int leftDownLoadSize = (int)entity.Length;  //剩余需要下载的字节总数
                    int dataLen = 0;  //本包需要下载的字节数
                    downloadedSize = 0;    //已下载的文件字节数

                    //开始下载文件字节数据，每次都是从字库查询出 字节流，对其进行通讯协议包，然后通过串行改写器发出，然后打印机进行回送，则认为单个包下载成功，然后进行下一个包的下载，直到通讯更换成失败或者文件 下载结束！
                    for (int i = 0; i < packetCount; i++)
                    {
                        // Cancellation is checked before every packet, and the return still passes
                        // through finally.
                        if (CancelCommunication) return false;

                        //Math.Ceiling  取相邻的上整数：Math.Ceiling(8.1) = 9；Math.Ceiling(8.9) = 9；  Math.Ceiling(-8.1) = -8；
                        //packetCount     这是需要下载的总包数，按照每包大小BufferSize字节是需要的包数

                        if (leftDownLoadSize >= bufferSize)
                        {
                            dataLen = bufferSize;
                            leftDownLoadSize -= dataLen;
                        }
                        else
                        {
                            // The remainder is not reduced here because this branch is taken only
                            // for the last packet, where it is 0 or the final partial length.
                            dataLen = leftDownLoadSize;
                        }
                        // From index 8 onward, the length field, data area and checksum are reset
                        // to 0xFF, so a short packet's unused data bytes go out as 0xFF. The
                        // length and checksum are overwritten below, and bytes 4-7 are overwritten
                        // by the index.
                        for (int k = pos - 2; k < sendDataBuffer.Length; k++)
                        {
                            sendDataBuffer[k] = 0xff;
                        }
                        if (dataLen > 0)
                        {
                            // The packet's data is read into the frame at offset 10.
                            entity.Read(sendDataBuffer, pos, dataLen);
                        }
                        ByteArrayUtility.Int32ToByteArray(i, sendDataBuffer, 4);
                        ByteArrayUtility.ShortToByteArray((short)dataLen, sendDataBuffer, 8);
                        // The checksum is the 16-bit sum of every byte before it, padding
                        // included. For example, a sum of 70000 is stored as 70000 & 0xFFFF =
                        // 4464.
                        int cs = 0;
                        for (int l = 0; l < (pos + bufferSize); l++)
                        {
                            cs += sendDataBuffer[l];
                            cs &= 0xffff;
                        }
                        ByteArrayUtility.ShortToByteArray((short)cs, sendDataBuffer, pos + bufferSize);
                        // Each packet gets up to four attempts. A reply that arrives but fails the
                        // checks is resent while retryCount is below 3, whereas a short or missing
                        // reply throws and ends the whole download.
                        int retryCount = 0;
                        while (true)
                        {
                            try
                            {
                                for (int j = 0; j < data.Length; j++)
                                {
                                    data[j] = 0;
                                }
                                //下载此包数据流
                                this.currentPort.WriteData(sendDataBuffer, 0, pos + bufferSize + tailSize);

                                //2048容量的框体（如：NM210-A246\C246）则该机体对FS5指令需要反映良好，所以针对2048框体的进行对其之延迟2秒进行
                                if (GlobalConst.PPTII_ADownloadWebPageDelay.IndexOf(modelName + ",") >= 0 && i == 0)
                                {
                                    Thread.Sleep(2000);
                                }
                                

                                //等待接受下载成功的反馈信息
                                int readTemp = 0;
                                int readLen = 0;
                                int waitLength = data.Length;
                                int waitTime = 0;
                                //等待下载成功的反馈信息，如果不成功则重新下载包信息
                                System.Threading.Thread.Sleep(20);
                                do
                                {
                                    try
                                    {
                                        readTemp = this.currentPort.ReadData(data, readLen, waitLength);
                                        readLen += readTemp;
                                        waitLength -= readTemp;
                                    }
                                    catch (TimeoutException)
                                    {
                                    }
                                    if (waitLength > 0)
                                    {
                                        System.Threading.Thread.Sleep(++waitTime * 3);
                                    }
                                }
                                while ((waitLength > 0) && (waitTime < 5) && !this.CancelCommunication);

                                // Fewer than 12 bytes after five reads throws
                                // DownloadFontConnectError. The inner catch rethrows it, so this
                                // case is not retried.
                                if (waitLength > 0)
                                {
                                    throw new ExceptionData(Printer.PrinterConfigure.ResourceMine.DownloadFontConnectError, ExceptionAction.All);
                                }
                                bl_InitStatus = true;
                                // A reply is accepted when bytes 0-7 echo the frame's marker and
                                // index, bytes 8-9 are zero, and bytes 10-11 hold the 16-bit sum
                                // of reply bytes 0-9, low byte first. For example, a sum of 0x0215
                                // must arrive as 0x15, 0x02.
                                for (int m = 0; m < 8; m++)
                                {
                                    if (data[m] != sendDataBuffer[m])
                                    {
                                        bl_InitStatus = false;
                                        break;
                                    }
                                }
                                if (bl_InitStatus && (data[8] == 0) && (data[9] == 0))
                                {
                                    cs = 0;
                                    for (int q = 0; q < pos; q++)
                                    {
                                        cs += data[q];
                                        cs &= 0xffff;
                                    }
                                    bl_InitStatus = (data[10] == (cs & 0xff)) && (data[11] == ((cs & 0xff00) >> 8));
                                }
                                else
                                {
                                    bl_InitStatus = false;
                                }
                            }
                            catch (Exception ex)
                            {
                                bl_InitStatus = false;
                                throw ex;
                            }
                            if (bl_InitStatus)
                            {
                                break;
                            }
                            if ((retryCount++ >= 3) || this.CancelCommunication)
                            {
                                break;
                            }
                        }
                        // Counters advance only for an accepted packet, and CurrentFilePackageNo
                        // is the zero-based index i.
                        if (bl_InitStatus)
                        {
                            downloadedSize += dataLen;
                            totalDownloadedSize += dataLen;
                            e.EventType = DownloadNoticeEventType.CompleteOnePacket;
                            e.CurrentFilePackageNo = i;
                            e.CurrentDownloadSize = downloadedSize;
                            e.TotalDownloadedSize = totalDownloadedSize;
                            e.TotalDownloadedPackageCount += 1;
                            FireDownloadEvent(e);
                        }
                        else
                        {
                            // 此包重试后仍未被打印机接收：停止下载，按失败结束
                            break;
                        }
                    }
                }

                #endregion
            }
            catch (Exception ex)
            {
                // When cancellation is set, the exception is swallowed with no event, and false is
                // returned after finally.
                if (!CancelCommunication)
                {
                    e.EventType = DownloadNoticeEventType.Error;
                    e.ErrorMessage = ex.Message;
                    e.OccuredException = ex;
                    FireDownloadEvent(e);
                    return false;
                }
            }
            finally
            {
                // finally also runs for the early returns on cancellation and for the Error
                // return. On those paths too, a port that was closed on entry is closed again.
                if (null != currentPort)
                {
                    if (!bl_OepnedStatus)
                    {

                        currentPort.ClosePort();
                        e.EventType = DownloadNoticeEventType.ClosePort;
                        FireDownloadEvent(e);
                    }
                }
            }
            if (!CancelCommunication)
            {
                // bl_InitStatus holds the outcome of the last packet: true after every packet is
                // accepted, false after a packet ran out of attempts.
                e.EventType = (bl_InitStatus) ? DownloadNoticeEventType.DownloadCompleteSuccessful : DownloadNoticeEventType.Error;
                e.TotalDownloadedSize = totalDownloadedSize;
                FireDownloadEvent(e);
                return bl_InitStatus;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Sends a file made of records, each a 64-byte header whose bytes 12-15 hold the data
        /// length, high byte first, followed by that many data bytes. Headers and data go to
        /// currentPort as raw writes with no framing or checksum, and one reply byte is awaited
        /// after each record's data. Nothing here opens the port, so the caller must have opened
        /// it.
        /// </summary>
        public bool DownloadHeadFile(string fileName)
        {
            //如果文件不存在，则引发文件通知事件
            DownloadNoticeEventArgs e = new DownloadNoticeEventArgs();
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
            {
                e.EventType = DownloadNoticeEventType.Error;
                e.ErrorMessage = Printer.PrinterConfigure.ResourceMine.NoSelectedFiles;
                e.OccuredException = null;
                FireDownloadEvent(e);
                return false;
            }

            //------------开始统计下载对象总数和下载数据总大小------------
            int totalPackageCount = 0;
            long totalFileSize = 0;
            int bufferSize = 1024;
            byte[] head = new byte[64];
            byte[] file;

            // pos tracks the offset separately from the stream and advances by 64 plus each
            // record's length.
            long pos = 0;


            using (FileStream entity = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                totalFileSize += entity.Length;//文件整体大小

                // The first pass counts one packet per header plus the data rounded up to
                // 1024-byte packets. Header bytes 12-15 of 00 00 08 01 give 2049 bytes, so 1 + 3 =
                // 4 packets.
                while (pos < totalFileSize)
                {
                    entity.Read(head, 0, 64);
                    totalPackageCount++; //数据头字上单独的一个包
                    // If a length runs past the end of the file, pos exceeds the total and this
                    // loop stops.
                    int size = (head[12] * 256 * 256 * 256 + head[13] * 256 * 256 + head[14] * 256 + head[15]);
                    totalPackageCount += size % bufferSize == 0 ? size / bufferSize : size / bufferSize + 1;//数据的包数
                    pos += 64;//下移一个文件头大小
                    pos += size;//文件跳过文件大小，跳到下个文件头

                    file = new byte[size];
                    // Reading the data moves the stream to the next header; the bytes themselves
                    // are not used in this pass.
                    entity.Read(file, 0, size);
                }
            }

            e.EventType = DownloadNoticeEventType.CountPackets;
            e.FileCount = 1;
            e.TotalFileSize = totalFileSize;
            e.TotalPackageCount = totalPackageCount;
            FireDownloadEvent(e);
            //------------结束统计下载对象总数和下载数据总大小------------

            //已下载的总字节数
            long totalDownloadedSize = 0;

            //初始化通讯连接数据信息
            //初始化打印机端口
            bool bl_InitStatus = false;
            //打印机端口是否关闭，将越过后续操作
            bool bl_OepnedStatus = currentPort.IsOpen;
            try
            {
                e.EventType = DownloadNoticeEventType.OpenPort;
                FireDownloadEvent(e);

                long downloadedSize = 0;
                e.EventType = DownloadNoticeEventType.StartDownload;
                FireDownloadEvent(e);

                #region 开始下载
                e.EventType = DownloadNoticeEventType.Downloading;
                e.TotalDownloadedSize = 0;
                e.TotalDownloadedPackageCount = 0;
                // Unlike DownloadWebPage, there is no handshake; the first bytes sent are the
                // first header.
                if (CancelCommunication) return false;
                bl_InitStatus = false;

                using (FileStream entity = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    //单文件下载总包数
                    int packetCount = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(entity.Length) / Convert.ToDouble(bufferSize)));
                    if ((entity.Length % bufferSize) == 0) packetCount++;

                    e.EventType = DownloadNoticeEventType.Downloading;
                    int sindex = fileName.LastIndexOf("\\");
                    e.CurrentFileName = (sindex > 0) ? fileName.Substring(sindex + 1) : fileName;
                    e.CurrentFileItemNo = 1;
                    e.CurrentFileSize = entity.Length;
                    e.CurrentFilePackageCount = packetCount;
                    e.CurrentFilePackageNo = 0;
                    e.CurrentDownloadSize = 0;
                    FireDownloadEvent(e);
                    downloadedSize = 0;    //已下载的文件字节数
                    byte[] temp = new byte[1];
                    // The second stream starts at the file's beginning, so pos restarts at 0 to
                    // match it.
                    pos = 0;


                    //每64个字节是数据文件头，此文件头记录了数据文件的长度信息，读取完文件头，将文件进行分包下载即可。
                    bool bl_ReadHead = true;
                    int packetNo = 0;
                    int dataSize = 0;
                    // Two-step loop: with bl_ReadHead true, the next header is read and sent; with
                    // it false, that header's data is sent and a reply awaited. The !bl_ReadHead
                    // condition keeps the loop going after the last header so its data step still
                    // runs, even for a length of 0.
                    while (pos < totalFileSize || !bl_ReadHead)
                    {
                        if (CancelCommunication) return false;
                        if (bl_ReadHead)
                        {
                            entity.Read(head, 0, 64);
                            dataSize = head[12] * 256 * 256 * 256 + head[13] * 256 * 256 + head[14] * 256 + head[15];

                            pos += 64;
                            bl_ReadHead = false;
                            //开始下载文件字节数据，每次都是从字库查询出 字节流，对其进行通讯协议包，然后通过串行改写器发出，然后打印机进行回送，则认为单个包下载成功，然后进行下一个包的下载，直到通讯更换成失败或者文件 下载结束！
                            this.currentPort.WriteData(head, 0, head.Length);
                            packetNo++;

                            // Lets the header step pass the failure check below.
                            bl_InitStatus = true;
                        }
                        else if (totalFileSize >= (pos + dataSize))
                        {
                            long dataStart = pos;
                            int packetSize = 0;
                            while (pos < (dataSize + dataStart))
                            {
                                // Each piece is at most 1024 bytes, so a 2049-byte record goes out
                                // as 1024, 1024 and 1.
                                packetSize = (int)(((pos + bufferSize) > (dataSize + dataStart)) ? ((dataSize + dataStart) - pos) : bufferSize);   //算出下次数据要下载的文件大小
                                file = new byte[packetSize];
                                entity.Read(file, 0, packetSize);
                                this.currentPort.WriteData(file, 0, file.Length);
                                pos += packetSize;

                                packetNo++;
                                downloadedSize += packetSize;
                                totalDownloadedSize += packetSize;
                                e.EventType = DownloadNoticeEventType.CompleteOnePacket;
                                e.CurrentFilePackageNo = packetNo;
                                e.CurrentDownloadSize = downloadedSize;
                                e.TotalDownloadedSize = totalDownloadedSize;
                                e.TotalDownloadedPackageCount += 1;
                                FireDownloadEvent(e);
                            }
                            bl_ReadHead = true;
                            int retry = 0;
                            int readCount = 0;

                            // Any single byte ends the wait, whatever its value. There are up to
                            // 100 reads with 1 s after each empty one; with NetPort's 200 ms read
                            // timeout, that is about two minutes before the record fails.
                            while (retry < 100)
                            {
                                readCount = this.currentPort.ReadData(temp, 0, 1);
                                if (readCount > 0)
                                {
                                    break;
                                }
                                Thread.Sleep(1000);
                                retry++;
                            }
                            bl_InitStatus = retry < 100;
                        }
                        else
                        {
                            // 文件头记录的数据长度超出文件剩余部分
                            bl_InitStatus = false;
                        }

                        // Failure throws ExceptionData, which the catch below turns into an Error
                        // event and false.
                        if (!bl_InitStatus)
                        {
                            throw new ExceptionData("下载文件时出现通讯错误！\r\n响应包反馈内容不正确！", ExceptionAction.All);
                        }
                        // After a data step the loop goes straight on. After a header step, the 64
                        // header bytes are counted and reported as one packet.
                        if (bl_ReadHead)
                        {
                            // 数据已在上面逐包计入，文件头只在读头时计入一次
                            continue;
                        }
                        downloadedSize += 64;    //已下载的文件字节数
                        totalDownloadedSize += 64;
                        e.EventType = DownloadNoticeEventType.CompleteOnePacket;
                        e.CurrentFilePackageNo = packetNo;
                        e.CurrentDownloadSize = downloadedSize;
                        e.TotalDownloadedSize = totalDownloadedSize;
                        e.TotalDownloadedPackageCount += 1;
                        FireDownloadEvent(e);

                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                if (!CancelCommunication)
                {
                    e.EventType = DownloadNoticeEventType.Error;
                    e.ErrorMessage = ex.Message;
                    e.OccuredException = ex;
                    FireDownloadEvent(e);
                    return false;
                }
            }
            finally
            {
                if (null != currentPort)
                {
                    if (!bl_OepnedStatus)
                    {

                        currentPort.ClosePort();
                        e.EventType = DownloadNoticeEventType.ClosePort;
                        FireDownloadEvent(e);
                    }
                }
            }
            // An empty file skips the loop, so bl_InitStatus stays false and the result is an
            // Error event and false. Otherwise, reaching here means each record's reply byte
            // arrived.
            if (!CancelCommunication)
            {
                e.EventType = (bl_InitStatus) ? DownloadNoticeEventType.DownloadCompleteSuccessful : DownloadNoticeEventType.Error;
                e.TotalDownloadedSize = totalDownloadedSize;
                FireDownloadEvent(e);
                return bl_InitStatus;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Sends a file of records, each a 76-byte header whose bytes 4-7 hold the data length, low
        /// byte first, followed by that many data bytes; an ASCII command line is sent before the
        /// first record. The printer answers one byte after each header and after each record's
        /// data: 0 accepts, and 1 to 6 select an error string shown in a MessageBox before the
        /// method fails. PackageCount is only reported, not checked against the file. As in
        /// DownloadHeadFile, the port is not opened here.
        /// </summary>
        public bool DownloadGeneral(string fileName, int PackageCount)
        {
            //如果文件不存在，则引发文件通知事件
            DownloadNoticeEventArgs e = new DownloadNoticeEventArgs();
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
            {
                e.EventType = DownloadNoticeEventType.Error;
                e.ErrorMessage = Printer.PrinterConfigure.ResourceMine.NoSelectedFiles;
                e.OccuredException = null;
                FireDownloadEvent(e);
                return false;
            }

            //------------开始统计下载对象总数和下载数据总大小------------
            int totalPackageCount = 0;
            long totalFileSize = 0;
            int bufferSize = 1024;
            int headSize = 76;
            byte[] head = new byte[headSize];
            byte[] file;
            long pos = 0;
            int dataSize = 0;
            string errstr = "";

            totalPackageCount = PackageCount;
            using (FileStream entity = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                totalFileSize += entity.Length;//文件整体大小
            }

            e.EventType = DownloadNoticeEventType.CountPackets;
            e.FileCount = 1;
            e.TotalFileSize = totalFileSize;
            e.TotalPackageCount = totalPackageCount;
            FireDownloadEvent(e);
            //------------结束统计下载对象总数和下载数据总大小------------

            //已下载的总字节数
            long totalDownloadedSize = 0;

            //初始化通讯连接数据信息
            //初始化打印机端口
            bool bl_InitStatus = false;
            //打印机端口是否关闭，将越过后续操作
            bool bl_OepnedStatus = currentPort.IsOpen;
            try
            {
                e.EventType = DownloadNoticeEventType.OpenPort;
                FireDownloadEvent(e);

                long downloadedSize = 0;
                e.EventType = DownloadNoticeEventType.StartDownload;
                FireDownloadEvent(e);

                #region 开始下载
                e.EventType = DownloadNoticeEventType.Downloading;
                e.TotalDownloadedSize = 0;
                e.TotalDownloadedPackageCount = 0;
                if (CancelCommunication) return false;
                bl_InitStatus = false;

                using (FileStream entity = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    //单文件下载总包数
                    int packetCount = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(entity.Length) / Convert.ToDouble(bufferSize)));
                    if ((entity.Length % bufferSize) == 0) packetCount++;

                    e.EventType = DownloadNoticeEventType.Downloading;
                    int sindex = fileName.LastIndexOf("\\");
                    e.CurrentFileName = (sindex > 0) ? fileName.Substring(sindex + 1) : fileName;
                    e.CurrentFileItemNo = 1;
                    e.CurrentFileSize = entity.Length;
                    e.CurrentFilePackageCount = PackageCount;
                    e.CurrentFilePackageNo = 0;
                    e.CurrentDownloadSize = 0;
                    FireDownloadEvent(e);
                    downloadedSize = 0;    //已下载的文件字节数
                    // Two forms of the same dfu command. send, with the literal "& V1 " prefix,
                    // goes out first; sends, with PrinterGDS.Begin_CMD, is used only when a header
                    // gets no reply. Their Length equals their byte count because ASCII encodes
                    // one byte per character.
                    string sends = PrinterGDS.Begin_CMD + "do " + PrinterGDS.DO_dfu + PrinterGDS.CMD_End;
                    string send = "& V1 " + "do " + PrinterGDS.DO_dfu + PrinterGDS.CMD_End;
                    this.currentPort.WriteData(Encoding.GetEncoding("ASCII").GetBytes(send), 0, send.Length);
                    // Pause before the first header is sent.
                    Thread.Sleep(100);
                    //每76个字节是数据文件头，此文件头记录了数据文件的长度信息，读取完文件头，将文件进行分包下载即可。
                    byte[] temp = new byte[1];
                    pos = 0;
                    bool bl_ReadHead = true;
                    int packetNo = 0;
                    int readCount = 0;

                    while (pos < totalFileSize || !bl_ReadHead)
                    {
                        if (CancelCommunication) return false;
                        if (bl_ReadHead)
                        {
                            entity.Read(head, 0, headSize);
                            // Little-endian length: bytes 4-7 of 01 08 00 00 give 1 + 8 * 256 =
                            // 2049.
                            dataSize = head[4] + head[5] * 256 + head[6] * 256 * 256 + head[7] * 256 * 256 * 256;

                            pos += headSize;
                            bl_ReadHead = false;
                            //开始下载文件字节数据，每次都是从字库查询出 字节流，对其进行通讯协议包，然后通过串行改写器发出，然后打印机进行回送，则认为单个包下载成功，然后进行下一个包的下载，直到通讯更换成失败或者文件 下载结束！
                            this.currentPort.WriteData(head, 0, head.Length);
                            Thread.Sleep(100);//需要时间解析数据头

                            temp = new byte[1];
                            // Header reply: a non-zero byte shows the matching error and returns
                            // false, and a zero byte accepts the header. With no byte, there is
                            // one more try that resends the sends command and the header.
                            readCount = this.currentPort.ReadData(temp, 0, 1);
                            if (readCount > 0 && temp[0] != 0x00)
                            {
                                switch (temp[0])
                                {
                                    case 1:
                                        errstr = Printer.PrinterConfigure.ResourceMine.err_Type;
                                        break;
                                    case 2:
                                        errstr = Printer.PrinterConfigure.ResourceMine.err_Head;
                                        break;
                                    case 3:
                                        errstr = Printer.PrinterConfigure.ResourceMine.err_Crc;
                                        break;
                                    case 4:
                                        errstr = Printer.PrinterConfigure.ResourceMine.err_Storage;
                                        break;
                                    case 5:
                                        errstr = Printer.PrinterConfigure.ResourceMine.err_StorageCheck;
                                        break;
                                    case 6:
                                        errstr = Printer.PrinterConfigure.ResourceMine.err_Name;
                                        break;
                                }
                                // A code outside 1 to 6 leaves errstr empty. These returns leave
                                // the try directly, so finally still closes a port that was closed
                                // on entry, but no final Error event is fired.
                                System.Windows.Forms.MessageBox.Show(errstr);
                                return false;
                            }
                            else if (readCount == 0)
                            {
                                this.currentPort.WriteData(Encoding.GetEncoding("ASCII").GetBytes(sends), 0, sends.Length);
                                this.currentPort.WriteData(head, 0, head.Length);
                                Thread.Sleep(100);
                                temp = new byte[1];
                                readCount = this.currentPort.ReadData(temp, 0, 1);
                                if (readCount > 0 && temp[0] != 0x00)
                                {
                                    switch (temp[0])
                                    {
                                        case 1:
                                            errstr = Printer.PrinterConfigure.ResourceMine.err_Type;
                                            break;
                                        case 2:
                                            errstr = Printer.PrinterConfigure.ResourceMine.err_Head;
                                            break;
                                        case 3:
                                            errstr = Printer.PrinterConfigure.ResourceMine.err_Crc;
                                            break;
                                        case 4:
                                            errstr = Printer.PrinterConfigure.ResourceMine.err_Storage;
                                            break;
                                        case 5:
                                            errstr = Printer.PrinterConfigure.ResourceMine.err_StorageCheck;
                                            break;
                                        case 6:
                                            errstr = Printer.PrinterConfigure.ResourceMine.err_Name;
                                            break;
                                    }
                                    System.Windows.Forms.MessageBox.Show(errstr);
                                    return false;
                                }
                                else if (readCount == 0)
                                {
                                    // Still no reply after the resend, so ReadDataNotSucess is
                                    // shown and the method fails.
                                    System.Windows.Forms.MessageBox.Show(Printer.PrinterConfigure.ResourceMine.ReadDataNotSucess);
                                    return false;
                                }
                            }
                            // packetNo counts the header as one packet.
                            packetNo++;

                            bl_InitStatus = true;

                        }
                        else if (totalFileSize >= (pos + dataSize))
                        {
                            long dataStart = pos;
                            int packetSize = 0;
                            while (pos < (dataSize + dataStart))
                            {
                                // Data pieces are at most 1024 bytes, as in DownloadHeadFile.
                                packetSize = (int)(((pos + bufferSize) > (dataSize + dataStart)) ? ((dataSize + dataStart) - pos) : bufferSize);   //算出下次数据要下载的文件大小
                                file = new byte[packetSize];
                                entity.Read(file, 0, packetSize);
                                this.currentPort.WriteData(file, 0, file.Length);
                                pos += packetSize;

                                packetNo++;
                                downloadedSize += packetSize;
                                totalDownloadedSize += packetSize;
                                e.EventType = DownloadNoticeEventType.CompleteOnePacket;
                                e.CurrentFilePackageNo = packetNo;
                                e.CurrentDownloadSize = downloadedSize;
                                e.TotalDownloadedSize = totalDownloadedSize;
                                e.TotalDownloadedPackageCount += 1;
                                FireDownloadEvent(e);
                            }
                            bl_ReadHead = true;
                            int retry = 0;
                            readCount = 0;

                            // temp is fresh and zeroed here, so if no byte arrives in the 100
                            // tries, temp[0] stays 0 and the readCount == 0 branch reports
                            // ReadDataNotSucess.
                            temp = new byte[1];
                            // Same wait as in DownloadHeadFile: up to 100 timed reads with 1 s
                            // sleeps between empty ones.
                            while (retry < 100)
                            {
                                readCount = this.currentPort.ReadData(temp, 0, 1, false);
                                if (readCount > 0)
                                {
                                    break;
                                }
                                Thread.Sleep(1000);
                                retry++;
                            }

                            // A non-zero reply after the data shows its message in a MessageBox
                            // and also fails the step, so the throw below fires an Error event as
                            // well.
                            if (temp[0] != 0x00)
                            {
                                switch (temp[0])
                                {
                                    case 1:
                                        errstr = Printer.PrinterConfigure.ResourceMine.err_Type;
                                        break;
                                    case 2:
                                        errstr = Printer.PrinterConfigure.ResourceMine.err_Head;
                                        break;
                                    case 3:
                                        errstr = Printer.PrinterConfigure.ResourceMine.err_Crc;
                                        break;
                                    case 4:
                                        errstr = Printer.PrinterConfigure.ResourceMine.err_Storage;
                                        break;
                                    case 5:
                                        errstr = Printer.PrinterConfigure.ResourceMine.err_StorageCheck;
                                        break;
                                    case 6:
                                        errstr = Printer.PrinterConfigure.ResourceMine.err_Name;
                                        break;
                                }
                                System.Windows.Forms.MessageBox.Show(errstr);
                                bl_InitStatus = false;
                            }
                            else
                            {
                                if (readCount == 0)
                                {
                                    System.Windows.Forms.MessageBox.Show(Printer.PrinterConfigure.ResourceMine.ReadDataNotSucess);
                                    return false;
                                }
                                bl_InitStatus = retry < 100;
                            }
                        }
                        else
                        {
                            // 文件头记录的数据长度超出文件剩余部分
                            bl_InitStatus = false;
                        }


                        // Any failed step throws DownloadFontConnectError, which the catch below
                        // reports as an Error event.
                        if (!bl_InitStatus)
                        {
                            throw new ExceptionData(Printer.PrinterConfigure.ResourceMine.DownloadFontConnectError, ExceptionAction.All);
                        }
                        if (bl_ReadHead)
                        {
                            // 数据已在上面逐包计入，文件头只在读头时计入一次
                            continue;
                        }
                        // Once the header is accepted, its 76 bytes are counted as one packet.
                        downloadedSize += headSize;    //已下载的文件字节数
                        totalDownloadedSize += headSize;
                        e.EventType = DownloadNoticeEventType.CompleteOnePacket;
                        e.CurrentFilePackageNo = packetNo;
                        e.CurrentDownloadSize = downloadedSize;
                        e.TotalDownloadedSize = totalDownloadedSize;
                        e.TotalDownloadedPackageCount += 1;
                        FireDownloadEvent(e);
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // As in DownloadWebPage, cancellation suppresses the Error event.
                if (!CancelCommunication)
                {
                    e.EventType = DownloadNoticeEventType.Error;
                    e.ErrorMessage = ex.Message;
                    e.OccuredException = ex;
                    FireDownloadEvent(e);
                    return false;
                }
            }
            finally
            {
                if (null != currentPort)
                {
                    if (!bl_OepnedStatus)
                    {

                        currentPort.ClosePort();
                        e.EventType = DownloadNoticeEventType.ClosePort;
                        FireDownloadEvent(e);
                    }
                }
            }
            // An empty file never enters the loop, leaves bl_InitStatus false and so ends with an
            // Error event and false. Otherwise this point is reached only after every header and
            // data reply passed.
            if (!CancelCommunication)
            {
                e.EventType = (bl_InitStatus) ? DownloadNoticeEventType.DownloadCompleteSuccessful : DownloadNoticeEventType.Error;
                e.TotalDownloadedSize = totalDownloadedSize;
                FireDownloadEvent(e);
                return bl_InitStatus;
            }
            else
            {
                return false;
            }
        }

        #endregion

    }
}
