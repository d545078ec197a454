using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BRITETO.Printer;
using Xunit;

namespace Tests
{
    public class CommandTests
    {
        private static void Settle()
        {
            Thread.Sleep(300);
        }

        [Fact]
        public void PrintTextUsesTheChosenEncoding()
        {
            using (Rig rig = new Rig())
            {
                rig.Printer.PrintText("打印测试", "gb2312", 3, false);
                Settle();
                // gb2312 uses two bytes per Chinese character, so the 4 characters give 8 bytes,
                // then one line feed (10) for each of the 3 feeds.
                byte[] expected = Encoding.GetEncoding("gb2312").GetBytes("打印测试").Concat(new byte[] { 10, 10, 10 }).ToArray();
                Assert.Equal(expected, rig.Paper());
                // PrintText closes the port again once it has sent.
                Assert.False(rig.Printer.IsPortOpen);
            }
            using (Rig rig = new Rig("DL-886A"))
            {
                Assert.Equal(1, rig.Printer.TSC_Protocol);
                string label = "CLS\r\nSIZE 40 mm,30 mm\r\nTEXT 10,10,\"3\",0,1,1,\"abc\"\r\nPRINT 1\r\n";
                // With an empty encoding and zero feeds, the TSC label goes out byte for byte.
                rig.Printer.PrintText(label, "", 0, false);
                Settle();
                Assert.Equal(label, Encoding.ASCII.GetString(rig.Paper()));
            }
        }

        [Fact]
        public void DeviceInfoWrittenIsReadBack()
        {
            using (Rig rig = new Rig())
            {
                BasePrinter p = rig.Printer;
                p.SetDeviceAnyInfo("ID-7", Command.SET_ID);
                p.SetDeviceAnyInfo("SN0001", Command.SET_SN);
                p.SetDeviceAnyInfo("TP805X", Command.SET_PRINTER_NAME);
                p.SetDeviceAnyInfo("某厂", Command.SET_FACTORY_INFO);
                p.SetDeviceAnyInfo("0011223344AA", Command.SET_MAC);
                Assert.Equal("ID-7", p.GetPrinterAnyInfo(Command.GET_DEVICE_ID));
                Assert.Equal("SN0001", p.GetPrinterAnyInfo(Command.GET_SN));
                Assert.Equal("TP805X", p.GetPrinterAnyInfo(Command.GET_PRINTER_NAME));
                Assert.Equal("某厂", p.GetPrinterAnyInfo(Command.GET_FACTORY_INFO));
                Assert.Equal("0011223344AA", p.GetPrinterAnyInfo(Command.GET_MAC));

                // Serial numbers are cut to the given length: 12 characters become 9, "ABCDEFGHI".
                p.SetDeviceAnyInfoTSC("ABCDEFGHIJKL", Command.SET_SN_TSC, 9);
                p.SetDeviceAnyInfoTSC("NM", Command.SET_PRINTER_NAME_TSC, 14);
                Assert.Equal("ABCDEFGHI", p.GetPrinterAnyInfo(Command.GET_SN_TSC));
                // Names are padded with spaces to the given length: "NM" plus 12 spaces makes 14.
                Assert.Equal("NM" + new string(' ', 12), rig.StandIn.Info["NAME"]);

                p.PrintDeviceInfo(Command.PRINT_ID);
                p.PrintDeviceInfo(Command.PRINT_SN_TSC);
                Settle();
                Assert.Equal("ID: ID-7\nSN: ABCDEFGHI\n", Encoding.ASCII.GetString(rig.Paper()));
            }
        }

        [Fact]
        public void GdsValuesWrittenAreReadBack()
        {
            using (Rig rig = new Rig("HD100"))
            {
                PrinterGDS gds = new PrinterGDS(rig.Printer);
                rig.StandIn.GdsValues["mileage"] = "1234";
                // Passing false keeps the port open. The default closes it after the write.
                gds.SetVal(PrinterGDS.PARA_serial_no, "G-55", false);
                Assert.True(rig.Printer.IsPortOpen);
                gds.SetVal(PrinterGDS.PARA_company, "ACME", false);
                gds.SetVal(PrinterGDS.PARA_printer, "HT300");
                Assert.False(rig.Printer.IsPortOpen);
                gds.SetVal(PrinterGDS.PARA_mileage_reset, "0");
                // GetVal is used with the port open.
                rig.Printer.OpenPort();
                Assert.Equal("G-55", gds.GetVal(PrinterGDS.PARA_serial_no));
                Assert.Equal("ACME", gds.GetVal(PrinterGDS.PARA_company));
                Assert.Equal("HT300", gds.GetVal(PrinterGDS.PARA_printer));
                Assert.Equal("0", rig.StandIn.GdsValues["mileage"]);
            }
        }

        [Fact]
        public void PaperSavingValuesAndDateAreApplied()
        {
            using (Rig rig = new Rig())
            {
                BasePrinter p = rig.Printer;
                p.OpenPort();
                // The length field is little-endian, 7 then 0: one function byte (5) plus two
                // key-value triples, 0x65 with 1,0 and 0x67 with 3,0.
                byte[] set = { 0x1d, 0x28, 0x45, 7, 0, 5, 0x65, 1, 0, 0x67, 3, 0 };
                p.WriteData(set, set.Length);
                // Length 2 covers the function byte 6 and the single key 0x67 being queried.
                byte[] read = { 0x1d, 0x28, 0x45, 2, 0, 6, 0x67 };
                p.WriteData(read, read.Length);
                byte[] answer = new byte[255];
                p.ReadDataUtilEOF(answer, 0, 0, 20);
                // The value comes back as the ASCII digit '3' at offset 6, not as the raw byte 3.
                Assert.Equal((byte)'3', answer[6]);
                Assert.Equal(new byte[] { 1, 0, 3, 0, 0 }, rig.StandIn.SavingValues);

                byte[] date = Encoding.ASCII.GetBytes("ZZZSETDATE 20261211\r\n");
                p.WriteData(date, date.Length);
                Settle();
                Assert.Equal("20261211", rig.StandIn.Date);
            }
        }

        [Fact]
        public void ImageListShowsTheStoredImages()
        {
            using (Rig rig = new Rig())
            {
                rig.StandIn.Images.AddRange(new[] { "A1", "B2" });
                ListBox list = new ListBox();
                list.Items.Add("old");
                // Existing items are replaced, so "old" does not survive.
                PrinterUtility.SetImageList(list, rig.Printer);
                Assert.Equal(new object[] { "A1", "B2" }, list.Items.Cast<object>().ToArray());
            }
        }

        [Fact]
        public void UnansweredQueryReturnsEmpty()
        {
            // Port 0 lets the OS pick a free port. The listener accepts connections but never
            // answers, so every query below must give up on its own.
            TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            try
            {
                BasePrinter printer = PrinterUtility.CreatePrinterObject("TP805");
                printer.CurrentPort = Rig.Port(((IPEndPoint)silent.LocalEndpoint).Port);
                Stopwatch watch = Stopwatch.StartNew();
                // An unanswered query yields an empty string or an empty list rather than an
                // exception.
                Assert.Equal("", printer.GetPrinterAnyInfo(Command.GET_SN));
                Assert.Empty(printer.GetImageList());
                printer.OpenPort();
                Assert.Equal("", new PrinterGDS(printer).GetVal(PrinterGDS.PARA_model));
                // The 20 second bound keeps the three timeouts together from stalling the test.
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(20));
            }
            finally
            {
                silent.Stop();
            }
        }
    }
}
