/*
 * Reads and writes printer parameters with text commands of the form ESC FS "& V1 getval name" or
 * "& V1 setval name "value"", each ending in CR LF. Commands are encoded as GB2312 and written
 * through the BasePrinter given at construction. GetVal sends the command and reads the answer up
 * to a newline without opening the port, so the caller must open it first. SetVal opens a closed
 * port itself and can close it afterwards.
 */
using System.Text;

namespace BRITETO.Printer
{
    /// <summary>
    /// GDS 指令集（"& V1 getval/setval/do"）的打印机参数读写
    /// </summary>
    public class PrinterGDS
    {
        public const string Begin_CMD = "\x1B\x1C& V1 ";
        public const string CMD_End = "\r\n";
        public const string DO_dfu = "\"dfu\"";
        public const string PARA_serial_no = "\"serial_no\"";
        public const string PARA_model = "\"model\"";
        public const string PARA_company = "\"company\"";
        public const string PARA_printer = "\"printer\"";
        public const string PARA_mileage_reset = "\"mileage_reset\"";
        public const string PARA_cutter_cnt_reset = "\"cutter_cnt_reset\"";

        private readonly BasePrinter printer;

        public PrinterGDS(BasePrinter printer)
        {
            this.printer = printer;
        }

        /// <summary>
        /// 读取参数值，打印机回答 "值"\r\n；没有回答时返回空串
        /// </summary>
        public string GetVal(string name)
        {
            Send(Begin_CMD + "getval " + name + CMD_End);
            byte[] buffer = new byte[256];
            int n = printer.ReadDataUtilEOF(buffer, 0, (byte)'\n', 20);
            // Trimming whitespace first removes the CR LF, and then the quotes are stripped, so
            // the answer "ABC" followed by CR LF gives ABC.
            return Encoding.GetEncoding("gb2312").GetString(buffer, 0, n).Trim().Trim('"');
        }

        /// <summary>
        /// 设置参数值；端口未打开时先打开，closePort 为 true 时设置后关闭端口
        /// </summary>
        public void SetVal(string name, string value, bool closePort)
        {
            if (!printer.IsPortOpen)
            {
                printer.OpenPort();
            }
            Send(Begin_CMD + "setval " + name + " \"" + value + "\"" + CMD_End);
            if (closePort)
            {
                printer.ClosePort();
            }
        }

        public void SetVal(string name, string value)
        {
            // The two-argument form always closes the port after sending, even if the port was
            // open before.
            SetVal(name, value, true);
        }

        private void Send(string command)
        {
            byte[] data = Encoding.GetEncoding("gb2312").GetBytes(command);
            printer.WriteData(data, data.Length);
        }
    }
}
