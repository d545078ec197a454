// The printer's stand-in, started from the command line (see StandInPrinter.cs and the README).
using System;
using System.Threading;

namespace PrinterStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            StandInPrinter printer = null;
            int port = 9100;
            string paper = null, folder = ".", images = "", model = "TP805";
            bool headFile = false;
            for (int i = 0; i + 1 < args.Length || (i < args.Length && args[i] == "--headfile"); i += 2)
            {
                switch (args[i])
                {
                    case "--headfile": headFile = true; i--; break;
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--paper": paper = args[i + 1]; break;
                    case "--folder": folder = args[i + 1]; break;
                    case "--images": images = args[i + 1]; break;
                    case "--model": model = args[i + 1]; break;
                    default:
                        Console.Error.WriteLine("usage: PrinterStandIn.exe [--port 9100] [--model TP805] [--paper FILE] [--folder DIR] [--images K1,K2] [--headfile]");
                        return 2;
                }
            }
            printer = new StandInPrinter(port) { PaperFile = paper, Folder = folder, Model = model, HeadFileLoader = headFile };
            printer.Images.AddRange(images.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
            printer.Start();
            Console.WriteLine("listening on 127.0.0.1:" + printer.Port);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
