/*
 * Builds one test fixture: a unique temporary folder, a StandInPrinter started for the given model
 * with its files in that folder, and a BasePrinter of the same model. The printer's CurrentPort is
 * a NetPort to that server. Dispose undoes this in reverse order: it closes the printer's port,
 * stops the server and deletes the folder with everything written to it.
 */
using System;
using System.IO;
using BRITETO.EntLib.Ports.PortTypes;
using BRITETO.Printer;
using PrinterStandIn;

namespace Tests
{
    /// <summary>A stand-in printer on a free port of this machine and the printer object that talks to it.</summary>
    public sealed class Rig : IDisposable
    {
        public readonly StandInPrinter StandIn;
        public readonly BasePrinter Printer;
        public readonly string Dir;

        public Rig(string model = "TP805")
        {
            // A new GUID per Rig keeps each fixture's folder apart from the others.
            Dir = Path.Combine(Path.GetTempPath(), "jalnotra-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            // PaperFile and Folder both lie inside Dir, so Dispose removes everything the printer
            // side writes.
            StandIn = new StandInPrinter(0) { PaperFile = Path.Combine(Dir, "paper.bin"), Folder = Dir, Model = model };
            StandIn.Start();
            Printer = PrinterUtility.CreatePrinterObject(model);
            Printer.CurrentPort = Port(StandIn.Port);
        }

        public static NetPort Port(int port)
        {
            NetPort netPort = new NetPort();
            // The configure string has the form "host,port", the same form Example.Program.Main
            // receives.
            netPort.PortSettings.SetByConfigureString("127.0.0.1," + port);
            return netPort;
        }

        /// <summary>a port of this machine that nothing listens on</summary>
        public static int FreePort()
        {
            // Port 0 makes the OS pick a free port, and stopping the listener right away leaves it
            // with nothing listening.
            System.Net.Sockets.TcpListener free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            return port;
        }

        public byte[] Paper()
        {
            // Returns an empty array when nothing has been printed yet.
            return File.Exists(StandIn.PaperFile) ? File.ReadAllBytes(StandIn.PaperFile) : new byte[0];
        }

        public void Dispose()
        {
            Printer.ClosePort();
            StandIn.Stop();
            Directory.Delete(Dir, true);
        }
    }
}
