using System;
using System.Collections.Generic;
using System.Text;
using BRITETO.EntLib.Ports;

namespace BRITETO.Printer
{
    /// <summary>
    /// 打印机对象基类：型号、端口与读写
    /// </summary>
    public abstract partial class BasePrinter
    {
        /// <summary>
        /// 打印机型号名称
        /// </summary>
        protected string modelName;

        /// <summary>
        /// 当前通讯端口
        /// </summary>
        protected IPort currentPort;

        /// <summary>
        /// 下载通知事件
        /// </summary>
        public event DownloadNoticeEvent DownloadNotice;

        protected BasePrinter(string strModelName)
        {
            modelName = strModelName;
            FontType = "0";
        }

        public string ModelName
        {
            get { return modelName; }
        }

        /// <summary>
        /// AR5C 下载字库时的字体编号（一位数字）
        /// </summary>
        public string FontType { get; set; }

        /// <summary>
        /// 打印机使用的通讯端口
        /// </summary>
        public IPort CurrentPort
        {
            get { return currentPort; }
            set { currentPort = value; }
        }

        /// <summary>
        /// 用户取消通讯
        /// </summary>
        public bool CancelCommunication { get; set; }

        /// <summary>
        /// TSPL 指令集的打印机为 1，否则为 0
        /// </summary>
        public int TSC_Protocol
        {
            get { return GlobalConst.TSPL_PrinterList.IndexOf(modelName + ",") >= 0 ? 1 : 0; }
        }

        public bool IsPortOpen
        {
            get { return currentPort != null && currentPort.IsOpen; }
        }

        protected void FireDownloadEvent(DownloadNoticeEventArgs e)
        {
            if (DownloadNotice != null)
            {
                DownloadNotice(e);
            }
        }

        /// <summary>
        /// 打开端口；连接不上时不抛出异常，IsPortOpen 保持 false
        /// </summary>
        public void OpenPort()
        {
            try
            {
                currentPort.OpenPort();
            }
            catch (Exception)
            {
            }
        }

        public void ClosePort()
        {
            if (currentPort != null)
            {
                currentPort.ClosePort();
            }
        }

        protected void InitPortForDownloadFonts()
        {
            currentPort.OpenPort();
        }

        protected void InitPortForDownloadFontsTSC()
        {
            currentPort.OpenPort();
        }

        public void WriteData(byte[] data, int count)
        {
            currentPort.WriteData(data, 0, count);
        }

        /// <summary>
        /// 阻塞读取 count 个字节，一个字节都没有读到时抛出 TimeoutException
        /// </summary>
        public int ReadData(ref byte[] buffer, int offset, int count)
        {
            return ReadData(ref buffer, offset, count, 1);
        }

        /// <summary>
        /// 阻塞读取，最多尝试 retry 次直到读满 count 个字节，一个字节都没有读到时抛出 TimeoutException
        /// </summary>
        public int ReadData(ref byte[] buffer, int offset, int count, int retry)
        {
            int n = 0;
            for (int i = 0; i < retry && n < count; i++)
            {
                n += currentPort.ReadData(buffer, offset + n, count - n, true);
            }
            if (n == 0)
            {
                throw new TimeoutException();
            }
            return n;
        }

        /// <summary>
        /// 清空端口中已到达的数据，不抛出异常
        /// </summary>
        public int ReadDataS(ref byte[] buffer, int offset, int count)
        {
            int total = 0;
            try
            {
                int timeout = currentPort.ReadTimeout;
                currentPort.ReadTimeout = 0;
                try
                {
                    int n;
                    while ((n = currentPort.ReadData(buffer, offset, count)) > 0)
                    {
                        total += n;
                    }
                }
                finally
                {
                    currentPort.ReadTimeout = timeout;
                }
            }
            catch (Exception)
            {
            }
            return total;
        }

        /// <summary>
        /// 读取数据直到收到结束字节 endByte，最多尝试 tries 次；先清空 buffer 自 offset 起的部分，不留上次的回答
        /// </summary>
        public int ReadDataUtilEOF(byte[] buffer, int offset, byte endByte, int tries)
        {
            Array.Clear(buffer, offset, buffer.Length - offset);
            int n = 0;
            for (int i = 0; i < tries && offset + n < buffer.Length; i++)
            {
                int read = currentPort.ReadData(buffer, offset + n, buffer.Length - offset - n);
                n += read;
                if (Array.IndexOf(buffer, endByte, offset + n - read, read) >= 0)
                {
                    break;
                }
            }
            return n;
        }
    
        /// <summary>
        /// 各指令发给打印机的字节：ESC/POS 有的查询用 GS I n，其余用厂商的 ZZZ 文本指令（设置指令后接值和 \r\n）
        /// </summary>
        private static readonly Dictionary<Command, string> commandText = new Dictionary<Command, string>
        {
            { Command.GET_FACTORY_INFO, "\x1D\x49\x42" },
            { Command.GET_PRINTER_NAME, "\x1D\x49\x43" },
            { Command.GET_SN, "\x1D\x49\x44" },
            { Command.GET_DEVICE_ID, "ZZZGETID\r\n" },
            { Command.GET_MAC, "ZZZGETMAC\r\n" },
            { Command.SET_ID, "ZZZSETID " },
            { Command.SET_SN, "ZZZSETSN " },
            { Command.SET_FACTORY_INFO, "ZZZSETFACTORY " },
            { Command.SET_PRINTER_NAME, "ZZZSETNAME " },
            { Command.SET_MAC, "ZZZSETMAC " },
            { Command.PRINT_ID, "ZZZPRINTID\r\n" },
            { Command.PRINT_SN, "ZZZPRINTSN\r\n" },
            { Command.GET_ID_TSC, "ZZZGETID\r\n" },
            { Command.GET_SN_TSC, "ZZZGETSN\r\n" },
            { Command.GET_FACTORY_INFO_TSC, "ZZZGETFACTORY\r\n" },
            { Command.GET_PRINTER_NAME_TSC, "ZZZGETNAME\r\n" },
            { Command.SET_ID_TSC, "ZZZSETID " },
            { Command.SET_SN_TSC, "ZZZSETSN " },
            { Command.SET_FACTORY_INFO_TSC, "ZZZSETFACTORY " },
            { Command.SET_PRINTER_NAME_TSC, "ZZZSETNAME " },
            { Command.PRINT_ID_TSC, "ZZZPRINTID\r\n" },
            { Command.PRINT_SN_TSC, "ZZZPRINTSN\r\n" },
            { Command.IMAGE_QUERY_IMAGES, "\x1D\x28\x4C\x04\x00\x30\x40\x4B\x43" }
        };

        /// <summary>
        /// 发送指令；端口未打开时先打开、完成后关闭。readAnswer 时读取回答 "_" + 数据 + NUL，返回其中的数据
        /// </summary>
        private byte[] SendCommand(byte[] data, bool readAnswer)
        {
            bool wasOpen = IsPortOpen;
            if (!wasOpen)
            {
                OpenPort();
            }
            try
            {
                byte[] buffer = new byte[256];
                ReadDataS(ref buffer, 0, buffer.Length);
                WriteData(data, data.Length);
                if (!readAnswer)
                {
                    return null;
                }
                int n = ReadDataUtilEOF(buffer, 0, 0, 20);
                int start = Array.IndexOf(buffer, (byte)'_', 0, n) + 1;
                int end = Array.IndexOf(buffer, (byte)0, start, n - start);
                byte[] answer = new byte[(end < 0 ? n : end) - start];
                Array.Copy(buffer, start, answer, 0, answer.Length);
                return answer;
            }
            finally
            {
                if (!wasOpen)
                {
                    ClosePort();
                }
            }
        }

        private static byte[] CommandBytes(Command cmd, string value)
        {
            return Encoding.GetEncoding("gb2312").GetBytes(commandText[cmd] + (value == null ? "" : value + "\r\n"));
        }

        /// <summary>
        /// 打印文本：按 encodingName 编码（为空时用 gb2312），后接 lineFeeds 个换行，cutPaper 时切纸
        /// </summary>
        public void PrintText(string text, string encodingName, int lineFeeds, bool cutPaper)
        {
            List<byte> data = new List<byte>(Encoding.GetEncoding(string.IsNullOrEmpty(encodingName) ? "gb2312" : encodingName).GetBytes(text));
            for (int i = 0; i < lineFeeds; i++)
            {
                data.Add(0x0A);
            }
            if (cutPaper)
            {
                data.AddRange(new byte[] { 0x1D, 0x56, 0x01 });
            }
            SendCommand(data.ToArray(), false);
        }

        /// <summary>
        /// 读取打印机信息（ID、SN、名称、厂商信息、MAC），没有回答时返回空串
        /// </summary>
        public string GetPrinterAnyInfo(Command cmd)
        {
            return Encoding.GetEncoding("gb2312").GetString(SendCommand(CommandBytes(cmd, null), true)).Trim();
        }

        public void SetDeviceAnyInfo(string value, Command cmd)
        {
            SendCommand(CommandBytes(cmd, value), false);
        }

        /// <summary>
        /// TSC 打印机设置信息：值截断或以空格补足到 maxLength
        /// </summary>
        public void SetDeviceAnyInfoTSC(string value, Command cmd, int maxLength)
        {
            SetDeviceAnyInfo(value.Length > maxLength ? value.Substring(0, maxLength) : value.PadRight(maxLength), cmd);
        }

        public void PrintDeviceInfo(Command cmd)
        {
            SendCommand(CommandBytes(cmd, null), false);
        }

        /// <summary>
        /// 读取打印机中保存的图形的键码（每个2字节）
        /// </summary>
        public List<byte[]> GetImageList()
        {
            byte[] answer = SendCommand(CommandBytes(Command.IMAGE_QUERY_IMAGES, null), true);
            List<byte[]> images = new List<byte[]>();
            for (int i = 0; i + 1 < answer.Length; i += 2)
            {
                images.Add(new byte[] { answer[i], answer[i + 1] });
            }
            return images;
        }
    }
}
