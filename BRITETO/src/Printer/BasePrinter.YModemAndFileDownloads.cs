/*
 * Sends a file to the device on currentPort using one of four byte-level protocols. Two of them
 * follow YModem with CRC-16 blocks. One uses a framed 1024-byte packet format with a 16-bit
 * additive checksum and echoed acknowledgements. The last sends plain 512-byte chunks behind a
 * length-and-CRC header. The first three share one flow: check the path, count 1024-byte packets
 * and raise CountPackets, open the port if it was closed, run a handshake, then stream packets
 * with per-packet acknowledgement and retries, reporting progress through FireDownloadEvent on one
 * reused DownloadNoticeEventArgs. Each closes the port in finally only if it was closed on entry,
 * and CancelCommunication both ends retry loops and silences error events; crc16, crc_update and
 * swap16 supply the YModem CRC.
 */
using BRITETO.EntLib.Ports;
using BRITETO.Printer.PrinterConfigure;
using BRITETO.ProvideBase;
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.IO;

namespace BRITETO.Printer
{
    /// <summary>
    /// 所有Ems、ELabel等打印机设备类的基类
    /// </summary>
    public abstract partial class BasePrinter
    {
        /// <summary>
        /// 下载字库文件
        /// </summary>
        public bool YModeDFU(string fileName)
        {
            // One event-args object is created here and reused for every notification of this
            // call. Fields set for an earlier event, such as file counts and sizes, are still
            // present on later ones; only EventType and the fields assigned just before each
            // FireDownloadEvent change.
            DownloadNoticeEventArgs arg = new DownloadNoticeEventArgs();

            // A null, empty or nonexistent path raises an Error event with
            // ResourceMine.NoSelectedFiles and no exception. The method then returns false before
            // touching the port.
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
            {
                arg.EventType = DownloadNoticeEventType.Error;
                arg.ErrorMessage = ResourceMine.NoSelectedFiles;
                arg.OccuredException = null;
                this.FireDownloadEvent(arg);//触发下载进度委托
                return false;
            }

            // _nBlockNo is pre-incremented for each data block, so the first data block carries
            // number 1; block 0 is the header block built below.
            int _nBlockNo = 0;
            int _nPartCount = 0;
            // _nDownloadSize is the payload per data block, but the 1024-byte frame and payload
            // arrays below are sized independently, so the two must be changed together.
            int _nDownloadSize = 1024;
            string _FileName;
            long _TotalSize = 0;
            ushort _CRC16 = 0;
            long _nTotalDownloadPortions = 0;
            byte[] _SendCommand;
            byte[] _ReceiveData;

            ///标准ymd协议变量定义
            byte[] _SendSTXPackageHead = new byte[128];
            // Frame layouts: the header frame is 3 lead bytes + 128 data bytes + 2 CRC bytes =
            // 133; a data frame is 3 lead bytes + 1024 payload bytes + 2 CRC bytes = 1029.
            byte[] _SendHeadYMD = new byte[133];
            byte[] _SendPackageYMD = new byte[1024 + 5];

            byte[] temp;
            bool blnOK = false;
            // Records whether the port was already open, so the finally block closes it only when
            // this call was responsible for opening it.
            bool _r_portIsOpen = currentPort.IsOpen;

            _FileName = Path.GetFileName(fileName);

            //获取包数量// 获取总字节长度
            using (FileStream fsSource = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                // The packet count is the file length divided by 1024, rounded up: a 2500-byte
                // file gives ceil(2.44) = 3 packets of 1024, 1024 and 452 bytes. Only one file is
                // sent, so += on the zero-initialised counters just assigns.
                _nPartCount += Convert.ToInt32(Math.Ceiling(Convert.ToDouble(fsSource.Length) / Convert.ToDouble(_nDownloadSize)));
                _TotalSize += fsSource.Length;
            }

            // CountPackets is raised before the try block, so it fires even when opening the port
            // later fails.
            arg.EventType = DownloadNoticeEventType.CountPackets;
            arg.FileCount = 1;
            arg.TotalFileSize = _TotalSize;
            arg.TotalPackageCount = _nPartCount;
            this.FireDownloadEvent(arg);//触发下载进度委托

            try
            {
                arg.EventType = DownloadNoticeEventType.OpenPort;
                this.FireDownloadEvent(arg);//触发下载进度委托

                // InitPortForDownloadFonts is called only when the port was closed on entry; an
                // already open port is used as it is.
                if (!_r_portIsOpen)
                {
                    this.InitPortForDownloadFonts();//初始化通讯端口参数
                }

                long _currentDownloadFilePackCount = 0;
                int _CommError = 0;

                arg.EventType = DownloadNoticeEventType.StartDownload;
                this.FireDownloadEvent(arg);//触发下载进度委托

                ///远程升级
                _SendCommand = new byte[] { 0x1D, 0x75, 0x55, 0xAA };
                // The four-byte command is written, then PublicFunction.delay(8000) waits before
                // OpenPort is called again and the single byte 0x31 is sent. The 500 ms sleep
                // gives the device time to answer before the one-byte read.
                this.currentPort.WriteData(_SendCommand, 0, _SendCommand.Length);
                PublicFunction.delay(8000);
                this.currentPort.OpenPort();
                _SendCommand = new byte[] { 0x31 };
                this.currentPort.WriteData(_SendCommand, 0, _SendCommand.Length);
                Thread.Sleep(500);

                _ReceiveData = new byte[1];
                this.currentPort.ReadData(_ReceiveData, 0, _ReceiveData.Length);
                // The device must reply with 0x43 ('C'), the YModem receiver's request for
                // CRC-mode blocks. Any other byte throws, and the outer catch turns that into an
                // Error event.
                if (_ReceiveData[0] != 0x43)
                {
                    throw new ExceptionData(ResourceMine.ReadDataNotSucess, ExceptionAction.All);
                }

                ///设置包头数据
                _SendHeadYMD[0] = 0x01;
                // Header block as in YModem: SOH (0x01), block number 0 and its complement 0xFF,
                // then 128 data bytes at offsets 3–130 and the CRC at offsets 131–132.
                _SendHeadYMD[1] = 0x00;
                _SendHeadYMD[2] = 0xFF;

                // The file name bytes go first, starting at offset 0 of the 128-byte data area.
                // The array starts zeroed, so the byte after the name stays 0 and acts as its
                // terminator.
                temp = System.Text.Encoding.GetEncoding("ASCII").GetBytes(_FileName);
                for (int i = 0; i < temp.Length; i++)
                {
                    _SendSTXPackageHead[i] = temp[i];
                }

                // The decimal size string starts one byte past the name. For "font.bin" (8
                // characters) and 2500 bytes, data bytes 0–7 hold the name, byte 8 is 0 and bytes
                // 9–12 hold "2500". The offset uses the character count, which equals the byte
                // count because the name was encoded as ASCII, one byte per character.
                temp = System.Text.Encoding.GetEncoding("ASCII").GetBytes(_TotalSize.ToString());
                for (int i = 0; i < temp.Length; i++)
                {
                    _SendSTXPackageHead[_FileName.Length + 1 + i] = temp[i];
                }

                for (int i = 0; i < _SendSTXPackageHead.Length; i++)
                {
                    _SendHeadYMD[3 + i] = _SendSTXPackageHead[i];
                }

                // The CRC covers only the 128 data bytes, not the three lead bytes. swap16
                // exchanges its two bytes before UInt16ToByteArray stores the value at offset 131.
                _CRC16 = swap16(crc16(_SendSTXPackageHead, (ushort)(_SendSTXPackageHead.Length)));
                ByteArrayUtility.UInt16ToByteArray(_CRC16, _SendHeadYMD, 131);
                currentPort.WriteData(_SendHeadYMD, 0, _SendHeadYMD.Length);

                ///设置包体数据
                PublicFunction.delay(5000);
                // After a 5-second wait, two-byte reads repeat until either byte is ACK (0x06).
                // The post-increment test _ntry++ < 5 lets the body run six times, each followed
                // by a 500 ms sleep, before giving up.
                int _ntry = 0;
                blnOK = false;
                _ReceiveData = new byte[2];
                do
                {
                    this.currentPort.ReadData(_ReceiveData, 0, _ReceiveData.Length);
                    for (int i = 0; i < _ReceiveData.Length; i++)
                    {
                        if (_ReceiveData[i] == 0x06)
                        {
                            blnOK = true;
                            break;
                        }
                    }

                    Thread.Sleep(500);
                } while (_ntry++ < 5 && !blnOK);

                // This failure path shows a message box and returns false without raising an Error
                // event. The finally block still closes the port if this call opened it.
                if (!blnOK)
                {
                    MessageBox.Show(ResourceMine.ReadDataNotSucess);
                    return false;
                }

                arg.EventType = DownloadNoticeEventType.Downloading;
                arg.TotalDownloadedSize = 0;
                arg.TotalDownloadedPackageCount = 0;

                blnOK = false;
                // The file is opened again for the data phase, because the stream used for
                // counting has already been disposed.
                using (FileStream fsSource = new FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    int _nFilePartCount = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(fsSource.Length) / Convert.ToDouble(_nDownloadSize)));
                    arg.EventType = DownloadNoticeEventType.Downloading;
                    int sindex = fileName.LastIndexOf("\\");
                    arg.CurrentFileName = sindex > 0 ? fileName.Substring(sindex + 1) : fileName;
                    arg.CurrentFileItemNo = 1;
                    arg.CurrentFileSize = fsSource.Length;
                    arg.CurrentFilePackageCount = _nFilePartCount;
                    arg.CurrentFilePackageNo = 0;
                    arg.CurrentDownloadSize = 0;
                    this.FireDownloadEvent(arg);//触发下载进度委托

                    // _remainSize drops by 1024 for each full packet and is left unchanged for the
                    // final short one. With 2500 bytes the packets take 1024 (1476 left), 1024
                    // (452 left), then 452. A 0-byte file gives zero packets and goes straight to
                    // the end-of-transfer frames.
                    int _remainSize = (int)fsSource.Length;
                    _currentDownloadFilePackCount = 0;
                    for (int m = 0; m < _nFilePartCount; m++)
                    {
                        int _CurrentSize;
                        if (_remainSize >= _nDownloadSize)
                        {
                            _CurrentSize = _nDownloadSize;
                            _remainSize -= _CurrentSize;
                        }
                        else
                        {
                            _CurrentSize = _remainSize;
                        }

                        ///构造下载数据包
                        byte[] _SendPackage = new byte[1024];
                        // The whole frame is first filled with 0xFF. The 1024 payload bytes are
                        // then overwritten from a newly allocated zeroed buffer, so a short last
                        // packet is padded with zeros after its file bytes.
                        for (ushort j = 0; j < _SendPackageYMD.Length; j++)
                        {
                            _SendPackageYMD[j] = 0xFF;
                        }
                        _SendPackageYMD[0] = 0x02;
                        // STX (0x02) marks a 1024-byte block. The number and its complement are
                        // cast to byte, so block 1 is sent as 0x01/0xFE, and numbering wraps to
                        // 0x00/0xFF at block 256.
                        _SendPackageYMD[1] = (byte)(++_nBlockNo);
                        _SendPackageYMD[2] = (byte)(0xFF - _nBlockNo);
                        if (_CurrentSize > 0)
                        {
                            fsSource.Read(_SendPackage, 0, _CurrentSize);
                        }

                        for (ushort j = 0; j < _SendPackage.Length; j++)
                        {
                            _SendPackageYMD[3 + j] = _SendPackage[j];
                        }
                        // The CRC is taken over all 1024 payload bytes, padding included, and
                        // written byte-swapped at offsets 1027–1028.
                        _CRC16 = swap16(crc16(_SendPackage, (ushort)_SendPackage.Length));
                        ByteArrayUtility.UInt16ToByteArray(_CRC16, _SendPackageYMD, 1027);

                        ///发送下载数据包
                        int _nRetry = 0;
                        do
                        {
                            try
                            {
                                // The receive byte is preset to 0xFF, so a read that stores no
                                // byte is not mistaken for an acknowledgement.
                                _ReceiveData = new byte[1] { 0xFF };

                                this.currentPort.WriteData(_SendPackageYMD, 0, _SendPackageYMD.Length);

                                ///接收返回数据：0x06=成功,0x15=失败
                                _CommError = 0;
                                blnOK = false;
                                // The test _CommError++ < 3 allows up to four reads, each 30 ms
                                // apart. Any byte other than ACK, NAK included, simply leads to
                                // another read.
                                do
                                {
                                    Thread.Sleep(30);
                                    this.currentPort.ReadData(_ReceiveData, 0, _ReceiveData.Length);
                                    for (int j = 0; j < _ReceiveData.Length; j++)
                                    {
                                        if (_ReceiveData[j] == 0x06)
                                        {
                                            blnOK = true;
                                            break;
                                        }
                                    }
                                } while (_CommError++ < 3 && (!blnOK));

                                // When no ACK arrives, the exception is rethrown out of both
                                // loops, ending the whole transfer; the outer catch reports it.
                                if (!blnOK)
                                {
                                    throw new ExceptionData(ResourceMine.ReadDataNotSucess, ExceptionAction.All);
                                }
                            }
                            catch (Exception errorMessage)
                            {
                                blnOK = false;
                                throw errorMessage;
                            }
                            if (blnOK)
                            {
                                break;
                            }
                        } while (_nRetry++ < 3 && !this.CancelCommunication);

                        if (!blnOK)
                        {
                            throw new ExceptionData(ResourceMine.ReadDataNotSucess, ExceptionAction.All);
                        }

                        // Progress uses byte counts for the sizes and the zero-based loop index m
                        // as CurrentFilePackageNo, while TotalDownloadedPackageCount counts
                        // completed packets starting from 1.
                        _currentDownloadFilePackCount += _CurrentSize;
                        _nTotalDownloadPortions += _CurrentSize;
                        arg.EventType = DownloadNoticeEventType.CompleteOnePacket;
                        arg.CurrentFilePackageNo = m;
                        arg.CurrentDownloadSize = _currentDownloadFilePackCount;
                        arg.TotalDownloadedSize = _nTotalDownloadPortions;
                        arg.TotalDownloadedPackageCount++;
                        this.FireDownloadEvent(arg);//触发下载进度委托

                    }

                    ///传送结束包
                    _SendPackageYMD = new byte[1] { 0x04 };
                    // End of transfer: a single EOT (0x04) must be answered with ACK in the one
                    // read after a 30 ms pause; otherwise an exception ends the transfer.
                    this.currentPort.WriteData(_SendPackageYMD, 0, _SendPackageYMD.Length);
                    Thread.Sleep(30);

                    _ReceiveData = new byte[1] { 0x00 };
                    this.currentPort.ReadData(_ReceiveData, 0, _ReceiveData.Length);
                    if (_ReceiveData[0] != 0x06)
                    {
                        throw new ExceptionData(ResourceMine.ReadDataNotSucess, ExceptionAction.All);
                    }

                    Thread.Sleep(30);

                    // A header block with an all-zero data area follows; in YModem batch mode an
                    // empty name means no further files. It must also be answered with ACK.
                    _SendSTXPackageHead = new byte[128];
                    _SendHeadYMD = new byte[133];
                    _SendHeadYMD[0] = 0x01;
                    _SendHeadYMD[1] = 0x00;
                    _SendHeadYMD[2] = 0xFF;
                    for (int i = 0; i < _SendSTXPackageHead.Length; i++)
                    {
                        _SendSTXPackageHead[i] = 0x00;
                    }

                    for (int i = 0; i < _SendSTXPackageHead.Length; i++)
                    {
                        _SendHeadYMD[3 + i] = _SendSTXPackageHead[i];
                    }
                    _CRC16 = swap16(crc16(_SendSTXPackageHead, (ushort)(_SendSTXPackageHead.Length)));
                    ByteArrayUtility.UInt16ToByteArray(_CRC16, _SendHeadYMD, 131);
                    currentPort.WriteData(_SendHeadYMD, 0, _SendHeadYMD.Length);
                    Thread.Sleep(30);

                    _ReceiveData = new byte[1] { 0x00 };
                    this.currentPort.ReadData(_ReceiveData, 0, _ReceiveData.Length);
                    if (_ReceiveData[0] != 0x06)
                    {
                        throw new ExceptionData(ResourceMine.ReadDataNotSucess, ExceptionAction.All);
                    }

                    // A final single byte 0x33 is written without waiting for a reply.
                    _SendPackageYMD = new byte[] { 0x33 };
                    this.currentPort.WriteData(_SendPackageYMD, 0, _SendPackageYMD.Length);

                    // Success is set only here, after all data blocks and both end frames have
                    // been acknowledged; an empty file also reaches this point and returns true.
                    blnOK = true;
                }
            }
            catch (Exception errMsg)
            {
                // When CancelCommunication is set, the exception is swallowed with no Error event,
                // and the method falls through to return false.
                blnOK = false;
                if (!this.CancelCommunication)
                {
                    arg.EventType = DownloadNoticeEventType.Error;
                    arg.ErrorMessage = errMsg.Message;
                    arg.OccuredException = errMsg;
                    this.FireDownloadEvent(arg);//触发下载进度委托
                    return false;
                }
            }

            finally
            {
                // Runs on every exit from the try, including the early return after the ACK wait.
                // The ClosePort event is raised only when the port is actually closed here.
                if (currentPort != null && !_r_portIsOpen)
                {
                    currentPort.ClosePort();
                    arg.EventType = DownloadNoticeEventType.ClosePort;
                    this.FireDownloadEvent(arg);//触发下载进度委托
                }
            }

            // No DownloadComplete event is raised on this path, so callers learn the outcome from
            // this return value and the events already fired.
            return blnOK;
        }

        /// <summary>
        /// 下载字库文件
        /// </summary>
        public bool DownloadFile(string fileName)
        {
            // Path checks and packet counting match YModeDFU; this variant differs in port setup,
            // handshake, packet framing and its completion event.
            DownloadNoticeEventArgs arg = new DownloadNoticeEventArgs();

            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
            {
                arg.EventType = DownloadNoticeEventType.Error;
                arg.ErrorMessage = ResourceMine.NoSelectedFiles;
                arg.OccuredException = null;
                this.FireDownloadEvent(arg);//触发下载进度委托
                return false;
            }

            int _nPartCount = 0;
            int _nDownloadSize = 1024;
            long _TotalSize = 0;
            long _nTotalDownloadPortions = 0;
            bool _DownMode = false;
            bool _r_portIsOpen = this.currentPort.IsOpen;

            ///获取文件相关信息
            using (FileStream fsSource = new FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                _nPartCount += Convert.ToInt32(Math.Ceiling(Convert.ToDouble(fsSource.Length) / Convert.ToDouble(_nDownloadSize)));
                _TotalSize += fsSource.Length;
            }
            arg.EventType = DownloadNoticeEventType.CountPackets;
            arg.FileCount = 1;
            arg.TotalFileSize = _TotalSize;
            arg.TotalPackageCount = _nPartCount;
            this.FireDownloadEvent(arg);//触发下载进度委托

            try
            {
                arg.EventType = DownloadNoticeEventType.OpenPort;
                this.FireDownloadEvent(arg);//触发下载进度委托
                // Port setup uses InitPortForDownloadFontsTSC rather than the initialiser used by
                // the two YModem methods.
                if (!_r_portIsOpen)
                {
                    this.InitPortForDownloadFontsTSC();//初始化通讯端口参数
                }

                long _currentDownloadFilePackCount = 0;
                int _CommError = 0;

                arg.EventType = DownloadNoticeEventType.StartDownload;
                this.FireDownloadEvent(arg);//触发下载进度委托

                ///检查打印机是否支持DFU方式下载字体文件
                int _nRetryCounts = 0;
                // Handshake: the four-byte query is sent and, after 3 seconds, two bytes are read;
                // only the exact reply "OK" enables the transfer. The loop makes at most two
                // attempts and stops early on cancellation.
                do
                {
                    _nRetryCounts += 1;
                    _DownMode = false;
                    byte[] _cmdCheck = new byte[4] { 0x1D, 0x75, 0x55, 0x77 };
                    byte[] _ReceiveCheck = new byte[2];

                    try
                    {
                        this.currentPort.WriteData(_cmdCheck, 0, _cmdCheck.Length);
                        Thread.Sleep(3000);
                        int readCount = 0;
                        try
                        {
                            // A timeout on this read is ignored so the loop can try again;
                            // readCount stays 0 and the reply counts as absent.
                            readCount = ReadData(ref _ReceiveCheck, 0, 2);
                        }
                        catch (TimeoutException)
                        {

                        }
                        if (readCount == 2 && _ReceiveCheck[0] == 'O' && _ReceiveCheck[1] == 'K')
                        {
                            _DownMode = true;
                        }
                    }
                    catch (Exception errorMessage)
                    {
                        _DownMode = false;
                        throw errorMessage;
                    }

                } while ((!_DownMode) && (_nRetryCounts < 2 && !this.CancelCommunication));

                // Reached with _DownMode false after two failed attempts or after a cancellation.
                // Under cancellation the catch below stays silent and the method returns false.
                if (!_DownMode)
                {
                    throw new ExceptionData(ResourceMine.DownloadFontAsFileCodeError, ExceptionAction.All);
                }

                arg.EventType = DownloadNoticeEventType.Downloading;
                arg.TotalDownloadedSize = 0;
                arg.TotalDownloadedPackageCount = 0;

                #region 设置用来传递字体数据的结构
                // Packet frame of 12 + 1024 + 2 = 1038 bytes: bytes 0–3 are the fixed marker DD CC
                // BB AA, 4–7 the zero-based packet index, 8–11 the payload length, 12–1035 the
                // payload and 1036–1037 a 16-bit checksum.
                byte HeaderLen = 12;
                byte CheckSumLen = 2;
                byte[] Data = new byte[HeaderLen + _nDownloadSize + CheckSumLen];
                Data[0] = 0xDD;
                Data[1] = 0xCC;
                Data[2] = 0xBB;
                Data[3] = 0xAA;
                for (int i = 4; i < HeaderLen; i++)
                {
                    Data[i] = 0x00;
                }

                // buffer receives the 12-byte reply the device returns for each packet.
                byte[] buffer = new byte[HeaderLen];
                #endregion

                // Cancellation between the handshake and the data phase returns false here. The
                // finally block still runs, but no completion event is raised.
                if (this.CancelCommunication) return false;

                _DownMode = false;
                using (FileStream fsSource = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    int _nFilePartCount = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(fsSource.Length) / Convert.ToDouble(_nDownloadSize)));
                    //最后一帧分包判断
                    if (fsSource.Length % _nDownloadSize == 0)
                    {
                        // When the length is an exact multiple of 1024, one extra packet is added,
                        // so the last packet always carries fewer than 1024 bytes. A 2048-byte
                        // file goes as 1024, 1024 and a zero-length packet, and an empty file as a
                        // single zero-length packet. CurrentFilePackageCount includes this extra
                        // packet; the TotalPackageCount sent with CountPackets does not.
                        _nFilePartCount++;
                    }
                    arg.EventType = DownloadNoticeEventType.Downloading;
                    int sindex = fileName.LastIndexOf("\\");
                    arg.CurrentFileName = sindex > 0 ? fileName.Substring(sindex + 1) : fileName;
                    arg.CurrentFileItemNo = 1;
                    arg.CurrentFileSize = fsSource.Length;
                    arg.CurrentFilePackageCount = _nFilePartCount;
                    arg.CurrentFilePackageNo = 0;
                    arg.CurrentDownloadSize = 0;
                    this.FireDownloadEvent(arg);//触发下载进度委托

                    int _remainSize = (int)fsSource.Length;
                    _currentDownloadFilePackCount = 0;
                    for (int m = 0; m < _nFilePartCount; m++)
                    {
                        if (this.CancelCommunication)
                        {
                            return false;
                        }

                        int _CurrentSize;
                        if (_remainSize >= _nDownloadSize)
                        {
                            _CurrentSize = _nDownloadSize;
                            _remainSize -= _CurrentSize;
                        }
                        else
                        {
                            _CurrentSize = _remainSize;
                        }

                        ///构造下载数据包
                        for (int i = HeaderLen - 4; i < Data.Length; i++)
                        {
                            // Bytes from offset 8 onward are reset to 0xFF for every packet,
                            // leaving the marker intact. Payload bytes past _CurrentSize therefore
                            // stay 0xFF and are still sent and summed.
                            Data[i] = 0xFF;
                        }
                        if (_CurrentSize > 0)
                        {
                            fsSource.Read(Data, HeaderLen, _CurrentSize);
                        }

                        // The index and length are written after the payload read, replacing the
                        // previous index in bytes 4–7 and the fill in bytes 8–11. The byte order
                        // is whatever ByteArrayUtility uses.
                        ByteArrayUtility.Int32ToByteArray(m, Data, 4);
                        ByteArrayUtility.Int32ToByteArray(_CurrentSize, Data, 8);

                        // The checksum is the sum of bytes 0–1035, which covers the header and the
                        // full 1024-byte payload area including padding. It is kept to 16 bits by
                        // masking after each addition, then stored at offset 1036.
                        int _nChecksum = 0;
                        for (int i = 0; i < HeaderLen + _nDownloadSize; i++)
                        {
                            _nChecksum += Data[i];
                            _nChecksum &= 0xFFFF;
                        }

                        ByteArrayUtility.ShortToByteArray((short)_nChecksum, Data, HeaderLen + _nDownloadSize);

                        ///发送下载数据包
                        _CommError = 0;
                        // Each packet is sent up to four times (_CommError++ < 3 passes for 0, 1
                        // and 2). A valid reply ends the loop, while an exception ends the whole
                        // transfer.
                        do
                        {
                            try
                            {
                                #region 监控端口返回数据
                                // The reply buffer is cleared before each send, so bytes left from
                                // an earlier reply cannot pass the echo check.
                                for (int i = 0; i < buffer.Length; i++)
                                {
                                    buffer[i] = 0x00;
                                }
                                #endregion

                                this.currentPort.WriteData(Data, 0, HeaderLen + _nDownloadSize + CheckSumLen);

                                // The 12-byte reply may arrive in pieces. Each read appends at
                                // _receviceCount and shrinks _remainLength, and timeouts are
                                // ignored. Between reads the wait grows as 3, 6, 9, 12, 15 ms,
                                // allowing at most five reads.
                                int _readCount = 0;
                                int _receviceCount = 0;
                                int _remainLength = buffer.Length;
                                int _ntry = 0;
                                do
                                {
                                    try
                                    {
                                        _readCount = this.currentPort.ReadData(buffer, _receviceCount, _remainLength);
                                        _receviceCount += _readCount;
                                        _remainLength -= _readCount;
                                    }
                                    catch (TimeoutException)
                                    {

                                    }
                                    if (_remainLength > 0)
                                    {
                                        Thread.Sleep((++_ntry) * 3);
                                    }
                                } while ((_remainLength > 0) && (_ntry < 5 && !this.CancelCommunication));

                                // A reply still shorter than 12 bytes after those reads is treated
                                // as a connection error, which ends the transfer instead of
                                // resending the packet.
                                if (_remainLength > 0)
                                {
                                    throw new ExceptionData(ResourceMine.DownloadFontAsFileConnectError, ExceptionAction.All);
                                }

                                _DownMode = true;
                                // A valid reply echoes the packet's first 8 bytes (marker and
                                // index), has zeros at bytes 8–9, and holds at bytes 10 and 11 the
                                // low and high bytes of the sum of reply bytes 0–9. For packet 0
                                // the echoed bytes sum to 0xDD+0xCC+0xBB+0xAA = 782 = 0x030E, so
                                // bytes 10 and 11 must be 0x0E and 0x03.
                                for (int i = 0; i < 8; i++)
                                {
                                    ///加强返回判断 
                                    if (buffer[i] != Data[i])
                                    {
                                        _DownMode = false;
                                        break;
                                    }
                                }

                                // Any nonzero byte at offset 8 or 9 makes the reply invalid,
                                // leaving _DownMode false so the packet is sent again.
                                if (_DownMode && (buffer[8] == 0 && buffer[9] == 0))
                                {
                                    _nChecksum = 0;
                                    for (int i = 0; i < (HeaderLen - CheckSumLen); i++)
                                    {
                                        _nChecksum += buffer[i];
                                        _nChecksum &= 0xFFFF;
                                    }
                                    _DownMode = ((buffer[10] == (_nChecksum & 0xFF))
                                        && (buffer[11] == ((_nChecksum & 0xFF00) >> 8)));
                                }
                                else
                                {
                                    _DownMode = false;
                                }

                            }
                            catch (Exception errorMessage)
                            {
                                _DownMode = false;
                                throw errorMessage;
                            }


                            if (_DownMode)
                            {
                                break;
                            }
                        } while (_CommError++ < 3 && !this.CancelCommunication);


                        // Progress is reported only for an accepted packet. _DownMode carries the
                        // last packet's result out of the loop and becomes the method's result.
                        if (_DownMode)
                        {
                            _nTotalDownloadPortions += _CurrentSize;
                            _currentDownloadFilePackCount += _CurrentSize;
                            arg.EventType = DownloadNoticeEventType.CompleteOnePacket;
                            arg.CurrentFilePackageNo = m;
                            arg.CurrentDownloadSize = _currentDownloadFilePackCount;
                            arg.TotalDownloadedSize = _nTotalDownloadPortions;
                            arg.TotalDownloadedPackageCount++;
                            this.FireDownloadEvent(arg);//触发下载进度委托
                        }
                        else
                        {
                            // 此包重试后仍未被打印机接收：停止下载，按失败结束
                            break;
                        }
                    }

                    fsSource.Close();
                }
            }
            catch (Exception errMsg)
            {
                if (!this.CancelCommunication)
                {
                    arg.EventType = DownloadNoticeEventType.Error;
                    arg.ErrorMessage = errMsg.Message;
                    arg.OccuredException = errMsg;
                    this.FireDownloadEvent(arg);//触发下载进度委托
                    return false;
                }
            }
            finally
            {
                if (this.currentPort != null && !_r_portIsOpen)
                {
                    this.currentPort.ClosePort();
                    arg.EventType = DownloadNoticeEventType.ClosePort;
                    this.FireDownloadEvent(arg);//触发下载进度委托
                }
            }

            // Unlike YModeDFU, a completion event is raised here: DownloadCompleteSuccessful when
            // the last packet was accepted, and DownloadCompleteFailed when a packet was abandoned
            // after its retries. A cancelled run returns false with no completion event.
            if (!this.CancelCommunication)
            {
                arg.EventType = _DownMode ? DownloadNoticeEventType.DownloadCompleteSuccessful : DownloadNoticeEventType.DownloadCompleteFailed;
                arg.TotalDownloadedSize = _nTotalDownloadPortions;
                this.FireDownloadEvent(arg);//触发下载进度委托
                return _DownMode;
            }
            return false;
        }
        /// <summary>
        /// 使用YModem协议下载字体文件
        /// </summary>     
        public bool DFUByYModem(string fileName)
        {
            DownloadNoticeEventArgs arg = new DownloadNoticeEventArgs();

            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
            {
                arg.EventType = DownloadNoticeEventType.Error;
                arg.ErrorMessage = ResourceMine.NoSelectedFiles;
                arg.OccuredException = null;
                this.FireDownloadEvent(arg);//触发下载进度委托
                return false;
            }


            ///标准ymd协议变量定义
            byte[] _SendSTXPackageHead = new byte[128];
            byte[] _SendHeadYMD = new byte[133];
            byte[] _SendPackage = new byte[1024];
            byte[] _SendPackageYMD = new byte[1024 + 5];
            byte[] _ReceiveData = new byte[1];
            byte[] temp;
            ushort _CRC16 = 0;
            int i = 0;
            int tempLen = 0;

            string _FileName = Path.GetFileName(fileName);
            int _nPartCount = 0;
            long _TotalSize = 0;
            int _nDownloadSize = 1024;
            long _nTotalDownloadPortions = 0;
            bool _DownMode = false;
            bool isDown = false;
            bool _r_portIsOpen = this.currentPort.IsOpen;

            ///获取文件相关信息
            using (FileStream fsSource = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                _nPartCount += Convert.ToInt32(Math.Ceiling(Convert.ToDouble(fsSource.Length) / Convert.ToDouble(_nDownloadSize)));
                _TotalSize += fsSource.Length;
            }
            arg.EventType = DownloadNoticeEventType.CountPackets;
            arg.FileCount = 1;
            arg.TotalFileSize = _TotalSize;
            arg.TotalPackageCount = _nPartCount;
            this.FireDownloadEvent(arg);//触发下载进度委托

            try
            {
                arg.EventType = DownloadNoticeEventType.OpenPort;
                this.FireDownloadEvent(arg);//触发下载进度委托
                if (!_r_portIsOpen)
                {
                    this.InitPortForDownloadFonts();//初始化通讯端口参数
                }

                long _currentDownloadFilePackCount = 0;
                int _CommError = 0;

                arg.EventType = DownloadNoticeEventType.StartDownload;
                this.FireDownloadEvent(arg);//触发下载进度委托

                ///远程升级
                byte[] _SendCommand = new byte[1] { 0x31 };
                // Unlike YModeDFU, no four-byte command and no port reopen come before the 0x31
                // byte, and the wait is only 20 ms.
                this.currentPort.WriteData(_SendCommand, 0, _SendCommand.Length);
                Thread.Sleep(20);
                _ReceiveData = new byte[1];
                // Returns false only if a byte arrives and it is not 'C' (0x43); when no byte is
                // read, the transfer continues. This early return raises no Error event but still
                // runs finally.
                if (this.currentPort.ReadData(_ReceiveData, 0, _ReceiveData.Length) > 0 && 0x43 != _ReceiveData[0])
                {
                    return false;
                }

                ///设置包头数据
                _SendHeadYMD[0] = 0x01;
                _SendHeadYMD[1] = 0x00;
                _SendHeadYMD[2] = 0xFF;

                temp = System.Text.Encoding.GetEncoding("ASCII").GetBytes(_FileName);
                for (i = 0; i < temp.Length; i++)
                {
                    _SendSTXPackageHead[i] = temp[i];
                }

                temp = System.Text.Encoding.GetEncoding("ASCII").GetBytes(_TotalSize.ToString());
                for (i = 0; i < temp.Length; i++)
                {
                    _SendSTXPackageHead[_FileName.Length + 1 + i] = temp[i];
                }

                for (i = 0; i < _SendSTXPackageHead.Length; i++)
                {
                    _SendHeadYMD[3 + i] = _SendSTXPackageHead[i];
                }

                _CRC16 = swap16(crc16(_SendSTXPackageHead, (ushort)(_SendSTXPackageHead.Length)));
                ByteArrayUtility.UInt16ToByteArray(_CRC16, _SendHeadYMD, 131);

                ///设置包体数据
                try
                {
                    // Up to 20 pending bytes are read with ReadDataS before the header is sent;
                    // what it returns is not inspected.
                    _ReceiveData = new byte[20];
                    ReadDataS(ref _ReceiveData, 0, _ReceiveData.Length);

                    this.currentPort.WriteData(_SendHeadYMD, 0, _SendHeadYMD.Length);
                    Thread.Sleep(500);

                    _ReceiveData = new byte[1];
                    // After the header and a 500 ms wait, one byte is read. ACK must be followed
                    // by another 'C' before the data phase starts, and any other byte returns
                    // false. If no byte arrives at all, the code still moves on to the data
                    // blocks.
                    tempLen = ReadData(ref _ReceiveData, 0, 1);
                    Thread.Sleep(20);
                    if (tempLen == 1)
                    {
                        if (_ReceiveData[0] == 0x06)
                        {
                            _ReceiveData = new byte[1];
                            tempLen = ReadData(ref _ReceiveData, 0, 1);
                            if (tempLen != 1 || _ReceiveData[0] != 0x43)
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    _DownMode = true;
                }
                catch (Exception errorMessage)
                {
                    _DownMode = false;
                    throw errorMessage;
                }

                if (!_DownMode)
                {
                    throw new ExceptionData(ResourceMine.DownloadFontCodeError, ExceptionAction.All);
                }

                arg.EventType = DownloadNoticeEventType.Downloading;
                arg.TotalDownloadedSize = 0;
                arg.TotalDownloadedPackageCount = 0;

                isDown = false;
                using (FileStream fsSource = new FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    int _nFilePartCount = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(fsSource.Length) / Convert.ToDouble(_nDownloadSize)));
                    arg.EventType = DownloadNoticeEventType.Downloading;
                    int sindex = fileName.LastIndexOf("\\");
                    arg.CurrentFileName = sindex > 0 ? fileName.Substring(sindex + 1) : fileName;
                    arg.CurrentFileItemNo = 1;
                    arg.CurrentFileSize = fsSource.Length;
                    arg.CurrentFilePackageCount = _nFilePartCount;
                    arg.CurrentFilePackageNo = 0;
                    arg.CurrentDownloadSize = 0;
                    this.FireDownloadEvent(arg);//触发下载进度委托

                    int _remainSize = (int)fsSource.Length;
                    _currentDownloadFilePackCount = 0;
                    for (int m = 0; m < _nFilePartCount; m++)
                    {
                        // Cancellation is checked before each block. Returning here skips both the
                        // error and the completion events but still runs finally.
                        if (CancelCommunication)
                        {
                            return false;
                        }
                        int _CurrentSize;
                        if (_remainSize >= _nDownloadSize)
                        {
                            _CurrentSize = _nDownloadSize;
                            _remainSize -= _CurrentSize;
                        }
                        else
                        {
                            _CurrentSize = _remainSize;
                        }

                        ///构造下载数据包
                        for (ushort j = 0; j < _SendPackageYMD.Length; j++)
                        {
                            _SendPackageYMD[j] = 0xFF;
                        }
                        _SendPackageYMD[0] = 0x02;
                        // Block numbers come from the loop index: m + 1 and its complement 0xFE −
                        // m, so block 1 is 0x01/0xFE as in YModeDFU. The byte casts wrap after
                        // 255.
                        _SendPackageYMD[1] = (byte)(m + 1);
                        _SendPackageYMD[2] = (byte)(0xFE - m);
                        if (_CurrentSize > 0)
                        {
                            fsSource.Read(_SendPackage, 0, _CurrentSize);
                        }

                        for (ushort j = 0; j < _SendPackage.Length; j++)
                        {
                            _SendPackageYMD[3 + j] = _SendPackage[j];
                        }
                        // The CRC covers the whole 1024-byte payload buffer and is stored
                        // byte-swapped at offsets 1027–1028, after the 3 lead bytes and the
                        // payload.
                        _CRC16 = swap16(crc16(_SendPackage, (ushort)_SendPackage.Length));
                        ByteArrayUtility.UInt16ToByteArray(_CRC16, _SendPackageYMD, 1027);

                        ///发送下载数据包
                        _CommError = 0;
                        // Reply handling: ACK (0x06) ends the loop. NAK (0x15) adds one to
                        // _CommError on top of the one added by the loop test, while no reply or
                        // any other byte adds only the loop's one. With no replies a block is sent
                        // six times; with NAK every time, three times (counter 0→1→2, 2→3→4, 4→5,
                        // then stop).
                        isDown = false;
                        do
                        {
                            try
                            {
                                this.currentPort.WriteData(_SendPackageYMD, 0, _SendPackageYMD.Length);
                                Thread.Sleep(20);

                                _ReceiveData = new byte[1];
                                int returnLen = currentPort.ReadData(_ReceiveData, 0, _ReceiveData.Length);
                                if (returnLen > 0)
                                {
                                    if (_ReceiveData[0] == 0x15)
                                    {
                                        isDown = false;
                                        _CommError++;
                                    }
                                    else if (_ReceiveData[0] == 0x06)
                                    {
                                        isDown = true;
                                    }
                                }
                            }
                            catch (Exception errorMessage)
                            {
                                isDown = false;
                                throw errorMessage;
                            }
                            if (isDown)
                            {
                                break;
                            }
                        } while (_CommError++ < 5 && !CancelCommunication);

                        // A block that still has no ACK throws, and the outer catch reports it as
                        // an Error event.
                        if (isDown)
                        {
                            _currentDownloadFilePackCount += _CurrentSize;
                            _nTotalDownloadPortions += _CurrentSize;
                            arg.EventType = DownloadNoticeEventType.CompleteOnePacket;
                            arg.CurrentFilePackageNo = m;
                            arg.CurrentDownloadSize = _currentDownloadFilePackCount;
                            arg.TotalDownloadedSize = _nTotalDownloadPortions;
                            arg.TotalDownloadedPackageCount++;
                            this.FireDownloadEvent(arg);//触发下载进度委托
                        }
                        else
                        {
                            throw new ExceptionData(ResourceMine.ReadDataNotSucess, ExceptionAction.All);
                        }
                    }

                    ///传送结束包
                    _SendPackageYMD = new byte[1] { 0x04 };
                    // After EOT and a 20 ms pause, exactly two reply bytes must be read, though
                    // their values are not checked. Fewer than two returns false without an Error
                    // event.
                    this.currentPort.WriteData(_SendPackageYMD, 0, _SendPackageYMD.Length);
                    Thread.Sleep(20);
                    _ReceiveData = new byte[2];

                    ///有回复内容
                    tempLen = currentPort.ReadData(_ReceiveData, 0, _ReceiveData.Length);
                    if (tempLen != 2)
                    {
                        return false;
                    }

                    // The header buffers are reused: the data area is zeroed to form the empty
                    // header block that closes the batch, and its CRC is recomputed.
                    _SendHeadYMD[0] = 0x01;
                    _SendHeadYMD[1] = 0x00;
                    _SendHeadYMD[2] = 0xFF;
                    for (i = 0; i < _SendSTXPackageHead.Length; i++)
                    {
                        _SendSTXPackageHead[i] = 0x00;
                    }

                    for (i = 0; i < _SendSTXPackageHead.Length; i++)
                    {
                        _SendHeadYMD[3 + i] = _SendSTXPackageHead[i];
                    }

                    _CRC16 = swap16(crc16(_SendSTXPackageHead, (ushort)(_SendSTXPackageHead.Length)));
                    ByteArrayUtility.UInt16ToByteArray(_CRC16, _SendHeadYMD, 131);
                    currentPort.WriteData(_SendHeadYMD, 0, _SendHeadYMD.Length);
                    Thread.Sleep(20);

                    _ReceiveData = new byte[1];
                    // One reply byte of any value is required before the final 0x33 byte, which is
                    // written by reusing the one-byte receive buffer.
                    tempLen = currentPort.ReadData(_ReceiveData, 0, _ReceiveData.Length);
                    if (tempLen != 1)
                    {
                        return false;
                    }

                    _ReceiveData[0] = 0x33;
                    currentPort.WriteData(_ReceiveData, 0, _ReceiveData.Length);

                }
            }
            catch (Exception errMsg)
            {
                if (!CancelCommunication)
                {
                    arg.EventType = DownloadNoticeEventType.Error;
                    arg.ErrorMessage = errMsg.Message;
                    arg.OccuredException = errMsg;
                    this.FireDownloadEvent(arg);//触发下载进度委托
                    return false;
                }
            }
            finally
            {
                if (this.currentPort != null && !_r_portIsOpen)
                {
                    this.currentPort.ClosePort();
                    arg.EventType = DownloadNoticeEventType.ClosePort;
                    this.FireDownloadEvent(arg);//触发下载进度委托
                }
            }

            // The result is isDown from the last data block. An empty file sends no blocks, so
            // isDown stays false and the run is reported as DownloadCompleteFailed even when the
            // end handshake succeeds.
            if (!CancelCommunication)
            {
                arg.EventType = isDown? DownloadNoticeEventType.DownloadCompleteSuccessful : DownloadNoticeEventType.DownloadCompleteFailed;
                arg.TotalDownloadedSize = _nTotalDownloadPortions;
                this.FireDownloadEvent(arg);//触发下载进度委托
                return isDown;
            }

            return false;

        }

        /// <summary>
        /// One step of a bitwise shift register with polynomial 0x1021. The register shifts left
        /// one bit, and the incoming bit (any non-zero incr counts as 1) enters at bit 0. If the
        /// bit shifted out of bit 15 was 1, the result is XORed with 0x1021. Example: crc_in 0x8000
        /// with incr 1 shifts to 0x0000, becomes 0x0001, then 0x0001 ^ 0x1021 = 0x1020.
        /// </summary>
        private ushort crc_update(ushort crc_in, int incr)
        {
            ushort Xor_In;
            ushort crc_out;

            Xor_In = (ushort)(crc_in >> 15);
            crc_out = (ushort)(crc_in << 1);

            if (incr > 0)
                crc_out++;

            if (Xor_In > 0)
                crc_out = (ushort)(crc_out ^ 0x1021);

            return (crc_out);
        }

        /// <summary>
        /// Feeds the first size bytes through crc_update most significant bit first, then feeds 16
        /// zero bits. This augmented form with a zero start value gives the CRC-16 with polynomial
        /// 0x1021 used by XModem and YModem. size is a ushort, so at most 65535 bytes are covered,
        /// and it must not exceed data.Length.
        /// </summary>
        private ushort crc16(byte[] data, ushort size)
        {
            ushort crc, short_c;

            crc = 0;
            for (ushort i = 0; i < size; i++)
            {
                short_c = 0x80;

                while (short_c > 0)
                {
                    // data[i] & short_c is non-zero exactly when the masked bit is set, and
                    // short_c steps through 0x80, 0x40 … 0x01.
                    crc = crc_update(crc, data[i] & short_c);

                    short_c = (ushort)(short_c >> 1);
                }
            }
            // The sixteen zero bits push the last data bits through the register, so the returned
            // value is the finished remainder.
            short_c = 0;
            while (short_c < 0x10)
            {
                crc = crc_update(crc, 0);
                short_c++;
            }
            return (crc);
        }

        /// <summary>
        /// Exchanges the high and low bytes, so 0x1234 becomes 0x3412. The YModem methods apply it
        /// to every CRC before storing it, while Send721File stores its CRC unswapped, low byte
        /// first.
        /// </summary>
        private ushort swap16(ushort inNo)
        {
            return (ushort)(inNo >> 8 | (inNo & 0xFF) << 8);
        }

        /// <summary>
        /// Sends a file as raw chunks of up to 512 bytes after a one-byte handshake and a five-byte
        /// header, checking for a one-byte reply after each step. Results are reported only through
        /// the return value and, on exceptions, a message box; no download events are raised.
        /// </summary>
        public bool Send721File(string fileName)
        {


            int counts = 0;
            int downloadSize = 512;
            int _nFilePartCount;

            // Header layout: 0x01, then the file length low byte and high byte, then the CRC low
            // byte and high byte. For a 1000-byte file the length bytes are 1000 % 256 = 0xE8 and
            // 1000 / 256 = 0x03.
            byte[] _SendSTXPackageHead = new byte[5];

            bool isPortOpen = this.currentPort.IsOpen;
            FileStream fs = null;
            byte[] partData, sendData;
            int CRCValue;
            byte[] writeData, readData;
            int i, j, part;

            try
            {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                _SendSTXPackageHead[0] = 0x01;
                _nFilePartCount = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(fs.Length) / Convert.ToDouble(downloadSize)));
                counts = (int)fs.Length;
                // The whole file is read into memory so the CRC can cover all of it. The stream is
                // then closed, and the file is opened again further down for chunked reading from
                // the start.
                sendData = new byte[counts];
                fs.Read(sendData, 0, counts);
                fs.Close();
                _SendSTXPackageHead[1] = (byte)(counts % 256);
                _SendSTXPackageHead[2] = (byte)(counts / 256);
                // The CRC is crc16 over the whole file without swap16, split into low and high
                // bytes with % and /.
                CRCValue = crc16(sendData, (ushort)(sendData.Length));
                _SendSTXPackageHead[3] = (byte)(CRCValue % 256);
                _SendSTXPackageHead[4] = (byte)(CRCValue / 256);
                writeData = new byte[1] { 0x07 };
                readData = new byte[256];
                // Up to 256 pending bytes are read with ReadDataS and not inspected before the
                // 0x07 byte is sent; the device must answer 0x03.
                ReadDataS(ref readData, 0, 256);
                currentPort.WriteData(writeData, 0, 1);
                readData = new byte[1];
                ReadData(ref readData, 0, 1);
                if (readData[0] != 0x03)
                {
                    return false;
                }

                // The header must be answered with 0x0A, the same byte that acknowledges each
                // chunk.
                currentPort.WriteData(_SendSTXPackageHead, 0, _SendSTXPackageHead.Length);

                ReadData(ref readData, 0, 1);
                if (readData[0] != 0x0A)
                {
                    return false;
                }

                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                for (part = 0; part < _nFilePartCount; part++)
                {
                    if (CancelCommunication)
                    {
                        return false;
                    }


                    // counts now serves as the remaining-byte counter. A 1000-byte file gives
                    // ceil(1000/512) = 2 chunks of 512 and 488 bytes; counts is not reduced for
                    // the last chunk.
                    if (counts >= downloadSize)
                    {
                        j = downloadSize;
                        counts -= j;
                    }
                    else
                    {
                        j = counts;
                    }
                    // partData is sized to the chunk, so only the chunk's own bytes are written,
                    // with no padding or framing.
                    partData = new byte[j];
                    if (j > 0)
                    {
                        fs.Read(partData, 0, j);
                    }
                    // Each chunk is written up to five times, with 10 ms before each read, until
                    // 0x0A comes back. The check after the loop fails only when all five attempts
                    // ran and the last reply was not 0x0A, so success on the fifth attempt still
                    // counts.
                    i = 0;
                    while (i < 5)
                    {
                        i++;
                        currentPort.WriteData(partData, 0, partData.Length);
                        Thread.Sleep(10);
                        ReadData(ref readData, 0, 1);
                        if (readData[0] == 0x0A)
                        {
                            break;
                        }
                    }
                    if ((i == 5) && (readData[0] != 0x0A))
                    {
                        return false;
                    }
                }

                // After the last chunk, one more byte is read after 10 ms; its value is not
                // checked, and true is returned.
                Thread.Sleep(10);
                ReadData(ref readData, 0, 1);

            }
            catch (Exception errMsg)
            {
                // Any exception, including file errors, is shown in a message box and becomes
                // false. The finally block closes the file stream and, if the port was closed on
                // entry, the port as well.
                MessageBox.Show(errMsg.Message);
                return false;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
                if (this.currentPort != null && !isPortOpen)
                {
                    this.currentPort.ClosePort();
                }
            }

            return true;
        }
    }
}
