/*
 * Fixed English texts for the printer library's messages, mostly failures while downloading to the
 * printer. Because they are const fields, their values are copied into each assembly that uses
 * them at compile time, so changing a text means rebuilding those assemblies.
 */
namespace BRITETO.Printer.PrinterConfigure
{
    /// <summary>
    /// 打印机库的提示文字
    /// </summary>
    public static class ResourceMine
    {
        /// <summary>
        /// 控件的 ImageKey：没有图像
        /// </summary>
        public const string String1 = "";
        public const string NoSelectedFiles = "No file is selected, or the file does not exist.";
        public const string DownloadFontCodeError = "The printer did not accept the download command.";
        /// <summary>
        /// The connect errors cover a missing or wrong answer to a packet; the code errors cover a
        /// printer that rejects the command or the file itself.
        /// </summary>
        public const string DownloadFontConnectError = "Communication error while downloading: the printer's answer to a packet is missing or wrong.";
        public const string DownloadFontAsFileCodeError = "The printer does not accept downloading this file.";
        public const string DownloadFontAsFileConnectError = "Communication error while downloading the file: the printer's answer to a packet is missing.";
        public const string ReadDataNotSucess = "No answer was read from the printer.";
        /// <summary>
        /// Each err_ text names one reason a file was refused.
        /// </summary>
        public const string err_Type = "The printer refused the file: wrong file type.";
        public const string err_Head = "The printer refused the file: wrong file head.";
        public const string err_Crc = "The printer refused the file: CRC error.";
        public const string err_Storage = "The printer refused the file: storage error.";
        public const string err_StorageCheck = "The printer refused the file: storage check failed.";
        public const string err_Name = "The printer refused the file: wrong file name.";
    }
}
