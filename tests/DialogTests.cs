using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using JalnoTra;
using Xunit;

namespace Tests
{
    public class DialogTests
    {
        private static Form Open(Rig rig, string dialog)
        {
            // The printer address is passed as "host,port".
            return Program.CreateDialog(rig.StandIn.Model, "127.0.0.1," + rig.StandIn.Port, dialog);
        }

        private static void Settle()
        {
            Thread.Sleep(300);
        }

        [Fact]
        public void StartWithoutArgumentsPrintsUsage()
        {
            // Exit code 2 covers both a missing argument list and an unknown dialog name.
            Assert.Equal(2, Program.Main(new string[0]));
            Assert.Equal(2, Program.Main(new[] { "TP805", "127.0.0.1,9100", "NoSuchDialog" }));
        }

        [Fact]
        public void PrintTextTestPrintsEscTextInTheChosenLanguage()
        {
            using (Rig rig = new Rig())
            using (Form form = Open(rig, "FormPrintTextTest"))
            {
                Ui.Show(form);
                Assert.False(Ui.Get<GroupBox>(form, "grgTSC").Visible);
                Ui.Get<TextBox>(form, "txtPrintText").Text = "你好";
                // Checking the language box sends the text as gb2312, followed by three line
                // feeds.
                Ui.Get<CheckBox>(form, "chkSelectLanguage").Checked = true;
                Assert.Empty(Ui.Run(() => Ui.Click(form, "btnPrint")));
                Settle();
                Assert.Equal(Encoding.GetEncoding("gb2312").GetBytes("你好\n\n\n"), rig.Paper());
            }
        }

        [Fact]
        public void PrintTextTestPrintsATscLabelWithClampedSize()
        {
            using (Rig rig = new Rig("DL-886A"))
            using (Form form = Open(rig, "FormPrintTextTest"))
            {
                Ui.Show(form);
                Assert.True(Ui.Get<GroupBox>(form, "grgTSC").Visible);
                Ui.Get<TextBox>(form, "txtPrintText").Text = "abc\r\ndef";
                TextBox width = Ui.Get<TextBox>(form, "txtPrintableWidth");
                TextBox height = Ui.Get<TextBox>(form, "txtPrintableHeigh");
                // Width is capped at 500 and height raised to at least 10: 600 becomes 500 and 5
                // becomes 10.
                width.Text = "600";
                Ui.Leave(width);
                height.Text = "5";
                Ui.Leave(height);
                Assert.Equal("500", width.Text);
                Assert.Equal("10", height.Text);
                // An empty or non-integer entry such as "12.5" falls back to 10.
                width.Text = "";
                Ui.Leave(width);
                height.Text = "12.5";
                Ui.Leave(height);
                Assert.Equal("10", width.Text);
                Assert.Equal("10", height.Text);
                // No Leave here, so 500 is used as typed.
                width.Text = "500";
                Assert.Empty(Ui.Run(() => Ui.Click(form, "btnPrint")));
                Settle();
                // Each text line becomes its own TEXT command, with y stepping 30 dots: 10, then
                // 40.
                Assert.Equal("CLS\r\nSIZE 500 mm,10 mm\r\nTEXT 10,10,\"3\",0,1,1,\"abc\"\r\nTEXT 10,40,\"3\",0,1,1,\"def\"\r\nPRINT 1\r\n",
                    Encoding.ASCII.GetString(rig.Paper()));
            }
        }

        [Fact]
        public void SavingSettingReadsAndWritesTheFiveValues()
        {
            using (Rig rig = new Rig())
            {
                new byte[] { 1, 0, 2, 3, 1 }.CopyTo(rig.StandIn.SavingValues, 0);
                using (Form form = Open(rig, "frmSavingPrintSetting"))
                {
                    Assert.Empty(Ui.Show(form));
                    string[] combos = { "cmbMoreTopSpace", "cmbMoreBottonSpace", "cmbVerticalSpacingSaving", "cmbNewLineSaving", "cmbHeightOfBarcode" };
                    // Each combo's SelectedIndex is the stored byte at the same position.
                    Assert.Equal(new[] { 1, 0, 2, 3, 1 }, combos.Select(c => Ui.Get<ComboBox>(form, c).SelectedIndex));
                    Ui.Get<ComboBox>(form, "cmbMoreBottonSpace").SelectedIndex = 1;
                    Ui.Get<ComboBox>(form, "cmbHeightOfBarcode").SelectedIndex = 3;
                    Assert.Equal(new[] { MyResources.SavingSettingOK }, Ui.Run(() => Ui.Click(form, "btnSetting")));
                    Settle();
                    // Only the two changed positions differ: index 1 becomes 1 and index 4 becomes
                    // 3.
                    Assert.Equal(new byte[] { 1, 1, 2, 3, 3 }, rig.StandIn.SavingValues);
                }
                // 0xD0 is outside the choices of the third combo. Opening reports it, and pressing
                // Setting reports an error and leaves every value as it was.
                rig.StandIn.SavingValues[2] = 0xD0;
                using (Form form = Open(rig, "frmSavingPrintSetting"))
                {
                    Assert.Single(Ui.Show(form));
                    Assert.Equal(new[] { MyResources.SavingSettingError }, Ui.Run(() => Ui.Click(form, "btnSetting")));
                    Settle();
                    Assert.Equal(new byte[] { 1, 1, 0xD0, 3, 3 }, rig.StandIn.SavingValues);
                }
            }
        }

        [Fact]
        public void SavingSettingWithoutPrinterShowsConnectError()
        {
            // Nothing listens on a free port, so the dialog reports a connection error as soon as
            // it is shown.
            Form form = Program.CreateDialog("TP805", "127.0.0.1," + Rig.FreePort(), "frmSavingPrintSetting");
            Assert.Equal(new[] { MyResources.ConnectError }, Ui.Show(form));
            form.Dispose();
        }

        [Fact]
        public void ManufactureDateIsSent()
        {
            using (Rig rig = new Rig())
            using (Form form = Open(rig, "FormSetManufactureDate"))
            {
                Ui.Show(form);
                // The date goes out as yyyyMMdd: 4 March 2025 becomes "20250304".
                Ui.Get<DateTimePicker>(form, "dtManufacture").Value = new DateTime(2025, 3, 4);
                Assert.Equal(new[] { MyResources.sendCodeSuccess }, Ui.Run(() => Ui.Click(form, "btnSetting")));
                Settle();
                Assert.Equal("20250304", rig.StandIn.Date);
            }
        }
    }
}
