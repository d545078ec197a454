/*
 * Runs the packet-based download methods end to end against a StandInPrinter held by a Rig. It
 * checks that a file sent arrives byte for byte, and that a download returns false when one of its
 * packets arrives spoiled on every try. It also checks that a missing file or a printer that never
 * answers raises error notices. The successful runs go through Example.Program.Main, where exit
 * code 0 means success. The failure cases call BasePrinter directly, by reflection or by name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using BRITETO.Printer;
using BRITETO.Printer.PrinterConfigure;
using Xunit;

namespace Tests
{
    public class DownloadTests
    {
        private static string MakeFile(Rig rig, int size)
        {
            byte[] data = new byte[size];
            // Seeding Random with the size makes the content depend on the size alone, so the same
            // call always produces the same bytes.
            new Random(size).NextBytes(data);
            // Source files sit in rig.Dir/src, apart from the stored copies the assertions read
            // from rig.Dir itself.
            string path = Path.Combine(Directory.CreateDirectory(Path.Combine(rig.Dir, "src")).FullName, size + ".bin");
            File.WriteAllBytes(path, data);
            return path;
        }

        private static int Example(Rig rig, string method, string file, string arg = "")
        {
            return global::Example.Program.Main(new[] { rig.StandIn.Model, "127.0.0.1," + rig.StandIn.Port, method, file, arg });
        }

        [Theory]
        [InlineData("DownloadFonts", "", "fonts.bin")]
        [InlineData("DownloadFontsTSC", "", "fonts_tsc.bin")]
        [InlineData("DownloadUserFont", "user.ttf", "user.ttf")]
        [InlineData("DownloadWebPage", "", "webpage.bin")]
        [InlineData("DownloadFile", "", "file.bin")]
        public void PacketDownloadArrivesWhole(string method, string arg, string stored)
        {
            using (Rig rig = new Rig())
            {
                // Each method runs twice in the same Rig, with 5000 and with 4096 bytes, and the
                // stored file must match each run's source in turn.
                foreach (int size in new[] { 5000, 4096 })
                {
                    string file = MakeFile(rig, size);
                    Assert.Equal(0, Example(rig, method, file, arg));
                    Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(Path.Combine(rig.Dir, stored)));
                }
            }
        }

        [Theory]
        [InlineData("DownloadFonts", "")]
        [InlineData("DownloadFontsTSC", "")]
        [InlineData("DownloadUserFont", "user.ttf")]
        [InlineData("DownloadWebPage", "")]
        [InlineData("DownloadFile", "")]
        [InlineData("DFUByYModem", "")]
        public void PacketRefusedInTheMiddleFailsTheDownload(string method, string arg)
        {
            using (Rig rig = new Rig())
            {
                string file = MakeFile(rig, 5000);
                // packet 1 of DD CC BB AA packets, or YModem data block 2, arrives spoiled at every try
                rig.Printer.CurrentPort = new NoisyPort(Rig.Port(rig.StandIn.Port), data =>
                    (data.Length > 8 && data[0] == 0xDD && data[4] == 1) || (data.Length == 1029 && data[0] == 0x02 && data[1] == 2));
                rig.Printer.OpenPort();
                // GetMethod by name needs each listed method to be public on BasePrinter and not
                // overloaded: otherwise it returns null or throws AmbiguousMatchException.
                MethodInfo download = typeof(BasePrinter).GetMethod(method);
                // Methods with one parameter get only the path, so arg is not passed to
                // DFUByYModem; the others get the path and arg.
                object[] args = download.GetParameters().Length == 1 ? new object[] { file } : new object[] { file, arg };
                Assert.False((bool)download.Invoke(rig.Printer, args));
            }
        }

        [Fact]
        public void MissingFileOrSilentPrinterFails()
        {
            List<DownloadNoticeEventArgs> events = new List<DownloadNoticeEventArgs>();
            // Port 0 lets the OS choose a free port. The listener accepts connections at the TCP
            // level, but nothing reads or answers, so the printer talks to a silent peer.
            TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            try
            {
                BasePrinter printer = PrinterUtility.CreatePrinterObject("TP805");
                printer.CurrentPort = Rig.Port(((IPEndPoint)silent.LocalEndpoint).Port);
                // Copies EventType and ErrorMessage of each notice into a fresh object, so later
                // changes to the raised object cannot alter what was recorded.
                printer.DownloadNotice += e => events.Add(new DownloadNoticeEventArgs { EventType = e.EventType, ErrorMessage = e.ErrorMessage });
                Assert.False(printer.DownloadWebPage(Path.Combine(Path.GetTempPath(), "no-such-file.bin")));
                // The missing file must be the first notice, an Error carrying
                // ResourceMine.NoSelectedFiles.
                Assert.Equal(DownloadNoticeEventType.Error, events[0].EventType);
                Assert.Equal(ResourceMine.NoSelectedFiles, events[0].ErrorMessage);

                string file = Path.GetTempFileName();
                // 3000 zero bytes give the download something to send. The silent printer must
                // then make it fail with DownloadFontCodeError, and DownloadCompleteSuccessful
                // must never be reported.
                File.WriteAllBytes(file, new byte[3000]);
                events.Clear();
                Assert.False(printer.DownloadFonts(file));
                File.Delete(file);
                Assert.Contains(events, e => e.EventType == DownloadNoticeEventType.Error && e.ErrorMessage == ResourceMine.DownloadFontCodeError);
                Assert.DoesNotContain(events, e => e.EventType == DownloadNoticeEventType.DownloadCompleteSuccessful);
            }
            finally
            {
                silent.Stop();
            }
        }
    }
}
