/*
 * Checks that the static Standard.company switch selects which model names PrinterUtility lists.
 * It also checks that the port layer delivers written bytes to the StandInPrinter, that reads time
 * out when nothing arrives, and that a port to an unused address stays closed.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using BRITETO.EntLib.Ports.PortTypes;
using BRITETO.Printer;
using Xunit;

namespace Tests
{
    public class PrinterListTests
    {
        [Fact]
        public void CompanySwitchChoosesTheList()
        {
            try
            {
                // With the default company, TP805 is listed and CreatePrinterObject builds a
                // Standard with that ModelName.
                Assert.Contains("TP805", PrinterUtility.GetSupportPrinterList());
                Assert.IsType<Standard>(PrinterUtility.CreatePrinterObject("TP805"));
                Assert.Equal("TP805", PrinterUtility.CreatePrinterObject("TP805").ModelName);

                Standard.company = OemCompany.Deli;
                Assert.Equal(new[] { "DL-886A", "DL-886B", "DL-820T", "DL-888C", "DL-888D", "DL-888E", "DL-888T" }, PrinterUtility.GetSupportPrinterList());

                Standard.company = OemCompany.DEBUG;
                // DEBUG must yield models from each of the checked lists, with no null entries.
                string[] all = PrinterUtility.GetSupportPrinterList();
                Assert.DoesNotContain(null, all);
                Assert.Contains("TP805", all);
                Assert.Contains("DL-888T", all);
                Assert.Contains("LORROZA 310D", all);
            }
            finally
            {
                // Restored in finally because company is static and the other tests expect the
                // BRITETO list.
                Standard.company = OemCompany.BRITETO;
            }
        }
    }

    public class PortTests
    {
        [Fact]
        public void BytesWrittenArriveAndEmptyReadsTimeOut()
        {
            using (Rig rig = new Rig())
            {
                rig.Printer.OpenPort();
                Assert.True(rig.Printer.IsPortOpen);
                byte[] text = Encoding.ASCII.GetBytes("hello\n");
                rig.Printer.WriteData(text, text.Length);
                byte[] buffer = new byte[4];
                // The port's own ReadData returns 0 when no data arrives, whereas
                // BasePrinter.ReadData throws TimeoutException.
                Assert.Equal(0, rig.Printer.CurrentPort.ReadData(buffer, 0, 4));
                Assert.Throws<TimeoutException>(() => rig.Printer.ReadData(ref buffer, 0, 4));
                Assert.Equal(text, rig.Paper());
            }
        }

        [Fact]
        public void UnreachablePrinterLeavesPortClosed()
        {
            BasePrinter printer = PrinterUtility.CreatePrinterObject("TP805");
            printer.CurrentPort = Rig.Port(Rig.FreePort());
            // OpenPort must not throw when nothing listens; it only leaves IsPortOpen false.
            printer.OpenPort();
            Assert.False(printer.IsPortOpen);
        }
    }
}
