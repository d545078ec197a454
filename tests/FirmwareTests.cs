/*
 * Checks the firmware-style downloads against a StandInPrinter. Head-delimited files split into
 * blocks (DownloadHeadFile, DownloadGeneral), YModem transfers and Send721File must each arrive
 * byte for byte. A file cut short, or a printer that never answers, must end in failure. Source
 * bytes come from a size-seeded Random, so regenerating the same size rebuilds the expected
 * content for comparison. Downloads that could hang run inside Finished, which bounds them to 30
 * seconds.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using BRITETO.Printer;
using Xunit;

namespace Tests
{
    public class FirmwareTests
    {
        private static byte[] Random(int size)
        {
            byte[] data = new byte[size];
            // The seed equals the size, so Random(1500) returns the same 1500 bytes on every call,
            // and the tests rely on this to rebuild the expected data.
            new Random(size).NextBytes(data);
            return data;
        }

        /// <summary>blocks each behind a head of headLength bytes holding the block's size at sizeAt</summary>
        private static string HeadedFile(Rig rig, int headLength, int sizeAt, bool bigEndian, params byte[][] blocks)
        {
            string path = Path.Combine(rig.Dir, "headed.bin");
            using (FileStream fs = File.Create(path))
            {
                foreach (byte[] block in blocks)
                {
                    byte[] head = new byte[headLength];
                    byte[] size = BitConverter.GetBytes(block.Length);
                    (bigEndian ? size.Reverse().ToArray() : size).CopyTo(head, sizeAt);
                    fs.Write(head, 0, head.Length);
                    fs.Write(block, 0, block.Length);
                }
            }
            return path;
        }

        /// <summary>cuts bytes off the end, so the last head declares more data than the file holds</summary>
        private static void Truncate(string file, int bytes)
        {
            using (FileStream fs = File.OpenWrite(file))
            {
                // Only the end is cut. For example, blocks of 1500 and 3000 bytes behind 64-byte
                // heads make 4628 bytes, and cutting 1000 leaves 2000 of the 3000 bytes the second
                // head declares.
                fs.SetLength(fs.Length - bytes);
            }
        }

        private static int Finished(Func<int> run)
        {
            Task<int> task = Task.Run(run);
            // Wait returns false after 30000 ms, which fails the test with that message instead of
            // blocking the run. task.Result then yields Main's exit code.
            Assert.True(task.Wait(30000), "the download does not end");
            return task.Result;
        }

        private static int Example(Rig rig, string method, string file, string arg = "")
        {
            return global::Example.Program.Main(new[] { rig.StandIn.Model, "127.0.0.1," + rig.StandIn.Port, method, file, arg });
        }

        private static byte[] Stored(Rig rig, string name)
        {
            return File.ReadAllBytes(Path.Combine(rig.Dir, name));
        }

        [Fact]
        public void DownloadHeadFileSendsEachBlock()
        {
            using (Rig rig = new Rig())
            {
                rig.StandIn.HeadFileLoader = true;
                string file = HeadedFile(rig, 64, 12, true, Random(1500), Random(3000));
                Assert.Equal(0, Example(rig, "DownloadHeadFile", file));
                Assert.Equal(Random(1500), Stored(rig, "head1.bin"));
                Assert.Equal(Random(3000), Stored(rig, "head2.bin"));

                Truncate(file, 1000);
                // Exit code 1 is the failure the short last block must produce, reached within the
                // time limit.
                Assert.Equal(1, Finished(() => Example(rig, "DownloadHeadFile", file)));
            }
        }

        [Fact]
        public void DownloadGeneralSendsEachBlock()
        {
            using (Rig rig = new Rig("HD100"))
            {
                // These blocks sit behind 76-byte heads with a little-endian size at offset 4.
                string file = HeadedFile(rig, 76, 4, false, Random(2000), Random(1024));
                Assert.Equal(0, Example(rig, "DownloadGeneral", file, "5"));
                Assert.Equal(Random(2000), Stored(rig, "general1.bin"));
                Assert.Equal(Random(1024), Stored(rig, "general2.bin"));

                Truncate(file, 500);
                // The file is 76+2000+76+1024 = 3176 bytes, and cutting 500 leaves 524 of the 1024
                // bytes the second head declares.
                Assert.Equal(1, Finished(() => Example(rig, "DownloadGeneral", file, "5")));
            }
        }

        [Theory]
        [InlineData("YModeDFU")]
        [InlineData("DFUByYModem")]
        public void YModemDownloadArrivesWhole(string method)
        {
            using (Rig rig = new Rig())
            {
                string file = Path.Combine(Directory.CreateDirectory(Path.Combine(rig.Dir, "src")).FullName, "firmware.bin");
                File.WriteAllBytes(file, Random(3000));
                Assert.Equal(0, Example(rig, method, file));
                Assert.Equal(Random(3000), Stored(rig, "firmware.bin"));
            }
        }

        [Fact]
        public void Send721FileArrivesWhole()
        {
            using (Rig rig = new Rig())
            {
                string file = Path.Combine(rig.Dir, "f.bin");
                File.WriteAllBytes(file, Random(1300));
                Assert.Equal(0, Example(rig, "Send721File", file));
                Assert.Equal(Random(1300), Stored(rig, "721.bin"));
            }
        }

        [Fact]
        public void SilentPrinterFailsTheFirmwareDownloads()
        {
            TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, Random(2000));
            try
            {
                BasePrinter printer = PrinterUtility.CreatePrinterObject("TP805");
                printer.CurrentPort = Rig.Port(((IPEndPoint)silent.LocalEndpoint).Port);
                printer.OpenPort();
                // DFUByYModem reports failure through its return value. Send721File and
                // DownloadGeneral run inside Ui.Run, must each show exactly one message box, and
                // must leave sent false.
                Assert.False(printer.DFUByYModem(file));
                bool sent = true;
                Assert.Single(Ui.Run(() => sent = printer.Send721File(file)));
                Assert.False(sent);
                // The port is opened again so DownloadGeneral starts from an open port, whatever
                // state Send721File left it in.
                printer.OpenPort();
                Assert.Single(Ui.Run(() => sent = printer.DownloadGeneral(file, 1)));
                Assert.False(sent);
            }
            finally
            {
                File.Delete(file);
                silent.Stop();
            }
        }
    }
}
