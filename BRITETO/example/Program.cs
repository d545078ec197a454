// The BRITETO library's short example:
//   Example.exe list [company]                          the supported printer list
//   Example.exe <model> <ip,port> images                the images stored in the printer
//   Example.exe <model> <ip,port> <method> <file> [arg] a download, printing each DownloadNotice event
using System;
using System.Windows.Forms;
using BRITETO.EntLib.Ports.PortTypes;
using BRITETO.Printer;

namespace Example
{
    /// <summary>
    /// Command-line driver. Main's return value is the exit code: 0 on success, 1 when the chosen
    /// download reports failure, and 2 for bad arguments or an unknown method name.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length >= 1 && args[0] == "list")
            {
                if (args.Length > 1)
                {
                    // Enum.Parse throws if the name matches no OemCompany member. The company is
                    // set before the list is fetched.
                    Standard.company = (OemCompany)Enum.Parse(typeof(OemCompany), args[1]);
                }
                Console.WriteLine(string.Join(Environment.NewLine, PrinterUtility.GetSupportPrinterList()));
                return 0;
            }
            // The images query needs only a model and an address. Every other command also needs
            // the file in args[3], so fewer than four arguments is a usage error.
            if (args.Length < 3 || (args[2] != "images" && args.Length < 4))
            {
                Console.Error.WriteLine("usage: Example.exe list [company] | <model> <ip,port> images | <model> <ip,port> <method> <file> [arg]");
                return 2;
            }

            BasePrinter printer = PrinterUtility.CreatePrinterObject(args[0]);
            NetPort port = new NetPort();
            // args[1] must be "ip,port". It is split on the comma, so a missing port part makes
            // SetPortProperties throw.
            port.PortSettings.SetByConfigureString(args[1]);
            printer.CurrentPort = port;
            if (args[2] == "images")
            {
                // The ListBox serves only as the container that SetImageList fills; its items are
                // then written out one per line.
                ListBox list = new ListBox();
                PrinterUtility.SetImageList(list, printer);
                foreach (object item in list.Items)
                {
                    Console.WriteLine(item);
                }
                return 0;
            }

            // Subscribed before the port is opened so that every notice of the download is
            // printed. The last column is filled only for Error events.
            printer.DownloadNotice += e => Console.WriteLine("{0} packet {1}/{2} {3}/{4} bytes {5}",
                e.EventType, e.TotalDownloadedPackageCount, e.TotalPackageCount, e.TotalDownloadedSize, e.TotalFileSize, e.EventType == DownloadNoticeEventType.Error ? e.ErrorMessage : "");
            string file = args[3];
            string arg = args.Length > 4 ? args[4] : "";
            // Because the port is opened here, DownloadWebPage, DownloadHeadFile and
            // DownloadGeneral find it open and leave it open for the ClosePort below.
            printer.OpenPort();
            bool ok;
            switch (args[2])
            {
                case "DownloadFonts": ok = printer.DownloadFonts(file); break;
                case "DownloadFontsTSC": ok = printer.DownloadFontsTSC(file, arg); break;
                case "DownloadUserFont": ok = printer.DownloadUserFont(file, arg); break;
                case "DownloadWebPage": ok = printer.DownloadWebPage(file); break;
                case "DownloadFile": ok = printer.DownloadFile(file); break;
                case "DownloadHeadFile": ok = printer.DownloadHeadFile(file); break;
                // An omitted fifth argument becomes a package count of 0.
                case "DownloadGeneral": ok = printer.DownloadGeneral(file, int.Parse(arg == "" ? "0" : arg)); break;
                case "YModeDFU": ok = printer.YModeDFU(file); break;
                case "DFUByYModem": ok = printer.DFUByYModem(file); break;
                case "Send721File": ok = printer.Send721File(file); break;
                default:
                    Console.Error.WriteLine("unknown method " + args[2]);
                    return 2;
            }
            printer.ClosePort();
            Console.WriteLine(ok ? "result: success" : "result: failed");
            return ok ? 0 : 1;
        }
    }
}
