/*
 * Drives the ID/SN dialog created by Program.CreateDialog against a StandInPrinter. It covers
 * reading and writing ID, SN, MAC and the manufacturer and model names, the input checks that
 * refuse a write, the editable manufacturer and model lists, and the GDS values of the HD100
 * model. Each test points XDG_CONFIG_HOME at the rig's temporary folder, so the dialog's files
 * under BRITETO there start fresh and can be checked afterwards. Message boxes and the list editor
 * are handled through Ui.Run, which returns the texts shown.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BRITETO.PrinterSetting;
using JalnoTra;
using Xunit;

namespace Tests
{
    public class IdSnDialogTests
    {
        private static Form Open(Rig rig, string manufacturer = null, string modelCode = null)
        {
            // This is set before the dialog is created, so its files resolve under rig.Dir, the
            // same paths AppData builds.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", rig.Dir);
            if (manufacturer != null)
            {
                Directory.CreateDirectory(Path.Combine(rig.Dir, "BRITETO"));
                File.WriteAllText(AppData(rig, "Manufacturer.txt"), manufacturer + "\n");
                // For example, manufacturer "F2" and modelCode "P1,P2" give Manufacturer.txt
                // holding F2 and PrinterList.ini holding section [F2] with PL=P1,P2, and the two
                // combo boxes load from these.
                File.WriteAllText(AppData(rig, "PrinterList.ini"), "[" + manufacturer + "]\nPL=" + modelCode + "\n");
            }
            return Program.CreateDialog(rig.StandIn.Model, "127.0.0.1," + rig.StandIn.Port, "FormSetingIDSN");
        }

        private static string AppData(Rig rig, string file)
        {
            return Path.Combine(rig.Dir, "BRITETO", file);
        }

        [Fact]
        public void ReadsWritesChecksAndPrintsIdAndSn()
        {
            using (Rig rig = new Rig())
            {
                rig.StandIn.Info["ID"] = "ID-1";
                rig.StandIn.Info["SN"] = "SN-1";
                using (Form form = Open(rig, "F2", "P1,P2"))
                {
                    Ui.Show(form);
                    Assert.Equal("ID-1", Ui.Get<TextBox>(form, "txtPrinterID").Text);
                    Assert.Equal("SN-1", Ui.Get<TextBox>(form, "txtPrinterSN").Text);

                    Ui.Get<TextBox>(form, "txtPrinterID").Text = "ID-2";
                    Ui.Get<TextBox>(form, "txtPrinterSN").Text = "SN-2";
                    // Index 0 of the manufacturer list is F2 and index 1 of the model list is P2,
                    // the values expected at the StandInPrinter and in SaveInfomation.txt.
                    Ui.Get<ComboBox>(form, "cmbFactoryInfo").SelectedIndex = 0;
                    Ui.Get<ComboBox>(form, "cmbPrinterName").SelectedIndex = 1;
                    Assert.Equal(new[] { "Command is Send." }, Ui.Run(() => Ui.Click(form, "btnWrite")));
                    Assert.Equal(new[] { "ID-2", "SN-2", "P2", "F2" }, new[] { "ID", "SN", "NAME", "FACTORY" }.Select(k => rig.StandIn.Info[k]));
                    // The saved line holds the model, then the manufacturer, then two empty
                    // fields.
                    Assert.Equal("P2,F2,,", File.ReadAllText(AppData(rig, "SaveInfomation.txt")));

                    // A second Write is refused because the test expects the SN box to be empty
                    // after a successful write.
                    Assert.Equal(new[] { "SN" + MyResources.noEmpty }, Ui.Run(() => Ui.Click(form, "btnWrite")));
                    Ui.Get<CheckBox>(form, "chkSNL").Checked = true;
                    Ui.Get<TextBox>(form, "txtSNL").Text = "5";
                    Ui.Get<TextBox>(form, "txtPrinterSN").Text = "123";
                    // A fixed SN length of 5 against the 3-character "123" must be refused.
                    Assert.Equal(new[] { MyResources.SNLengthErr }, Ui.Run(() => Ui.Click(form, "btnWrite")));
                    Ui.Get<TextBox>(form, "txtSNL").Text = "3x";
                    // "3x" is not a number, and the resulting message only has to start with
                    // WriteError.
                    Assert.StartsWith(MyResources.WriteError, Ui.Run(() => Ui.Click(form, "btnWrite")).Single());
                    Ui.Get<TextBox>(form, "txtPrinterSN").Text = new string('9', 33);
                    // 33 characters exceed the 32-character limit named in the message.
                    Assert.Equal(new[] { "SN" + MyResources.tooLong + "32！" }, Ui.Run(() => Ui.Click(form, "btnWrite")));
                    // None of the refused writes reached the printer, so the last written SN is
                    // still there.
                    Assert.Equal("SN-2", rig.StandIn.Info["SN"]);

                    Ui.Click(form, "btnPrintIDSN");
                    // The wait gives the StandInPrinter time to write the paper file before it is
                    // read.
                    Thread.Sleep(300);
                    Assert.Equal("ID: ID-2\nSN: SN-2\n", Encoding.ASCII.GetString(rig.Paper()));
                }
            }
        }

        [Fact]
        public void ManufacturerAndModelCodeListsAreEdited()
        {
            using (Rig rig = new Rig())
            using (Form form = Open(rig))
            {
                Ui.Show(form);
                // Ui.Run hands the FormEditList that btnEditFN opens to the handler from Add,
                // which enters both names and saves.
                Ui.Run(() => Ui.Click(form, "btnEditFN"), Add("ACME", "Other"));
                ComboBox factory = Ui.Get<ComboBox>(form, "cmbFactoryInfo");
                Assert.Equal(new object[] { "ACME", "Other" }, factory.Items.Cast<object>().ToArray());
                Assert.Equal(new[] { "ACME", "Other" }, File.ReadAllLines(AppData(rig, "Manufacturer.txt")));

                factory.SelectedIndex = 0;
                Ui.Run(() => Ui.Click(form, "btnEditPN"), Add("X1", "X2"));
                Assert.Equal(new object[] { "X1", "X2" }, Ui.Get<ComboBox>(form, "cmbPrinterName").Items.Cast<object>().ToArray());
                // PrinterList.ini gets a section for the selected manufacturer ACME holding both
                // models.
                Assert.Equal(new[] { "[ACME]", "PL=X1,X2" }, File.ReadAllLines(AppData(rig, "PrinterList.ini")));

                factory.SelectedIndex = 1;
                // Other has no section, so switching to it empties the model list, and switching
                // back reloads ACME's two models.
                Assert.Empty(Ui.Get<ComboBox>(form, "cmbPrinterName").Items);
                factory.SelectedIndex = 0;
                Assert.Equal(2, Ui.Get<ComboBox>(form, "cmbPrinterName").Items.Count);
            }
        }

        private static Action<Form> Add(params string[] names)
        {
            // Fails the test unless the modal is a FormEditList. Each name is typed into txtItem
            // and added, and then Save is clicked.
            return edit =>
            {
                Assert.IsType<FormEditList>(edit);
                foreach (string name in names)
                {
                    Ui.Get<TextBox>(edit, "txtItem").Text = name;
                    Ui.Click(edit, "btnAdd");
                }
                Ui.Click(edit, "btnSave");
            };
        }

        [Fact]
        public void GdsModelUsesGdsValuesAndResetsCounters()
        {
            using (Rig rig = new Rig("HD100"))
            {
                rig.StandIn.GdsValues["serial_no"] = "G1";
                rig.StandIn.GdsValues["company"] = "C1";
                rig.StandIn.GdsValues["model"] = "M1";
                rig.StandIn.GdsValues["mileage"] = "77";
                using (Form form = Open(rig, "C1", "M0,M1"))
                {
                    Ui.Show(form);
                    // For HD100 the ID box is disabled and the SN comes from the serial_no GDS
                    // value.
                    Assert.False(Ui.Get<TextBox>(form, "txtPrinterID").Enabled);
                    Assert.Equal("G1", Ui.Get<TextBox>(form, "txtPrinterSN").Text);
                    Ui.Get<RadioButton>(form, "rdoFIP").Checked = true;
                    Ui.Get<RadioButton>(form, "rdoPNP").Checked = true;
                    // With both radio buttons set, Read fills the manufacturer and model from the
                    // company and model GDS values.
                    Ui.Click(form, "btnRead");
                    Assert.Equal("C1", Ui.Get<ComboBox>(form, "cmbFactoryInfo").Text);
                    Assert.Equal("M1", Ui.Get<ComboBox>(form, "cmbPrinterName").Text);

                    Ui.Get<TextBox>(form, "txtPrinterSN").Text = "G2";
                    Ui.Get<CheckBox>(form, "chkHTPN").Checked = true;
                    // Index 4 of cmbHTPN must reach the printer as printer "HT300".
                    Ui.Get<ComboBox>(form, "cmbHTPN").SelectedIndex = 4;
                    Assert.Equal(new[] { "Command is Send." }, Ui.Run(() => Ui.Click(form, "btnWrite")));
                    // btnCD must reset both mileage and cutter_cnt to 0.
                    Ui.Click(form, "btnCD");
                    Thread.Sleep(300);
                    Assert.Equal("G2", rig.StandIn.GdsValues["serial_no"]);
                    Assert.Equal("HT300", rig.StandIn.GdsValues["printer"]);
                    Assert.Equal("0", rig.StandIn.GdsValues["mileage"]);
                    Assert.Equal("0", rig.StandIn.GdsValues["cutter_cnt"]);
                }
            }
        }

        [Fact]
        public void MacAddressIsWrittenAndReadOnBluetoothModels()
        {
            using (Rig rig = new Rig("MPTEII"))
            using (Form form = Open(rig))
            {
                Ui.Show(form);
                // For MPTEII the MAC check box is shown, and Select All must include it so that
                // Write sends the MAC.
                Assert.True(Ui.Get<CheckBox>(form, "checkMACAddress").Visible);
                Ui.Click(form, "btnSelectAll");
                string[] parts = { "00", "11", "22", "33", "44", "AA" };
                for (int i = 0; i < 6; i++)
                {
                    Ui.Get<TextBox>(form, "txtMAC" + (i + 1)).Text = parts[i];
                }
                Ui.Get<TextBox>(form, "txtPrinterSN").Text = "S";
                Ui.Get<TextBox>(form, "txtPrinterID").Text = "I";
                Ui.Run(() => Ui.Click(form, "btnWrite"));
                // The six boxes are joined in order without separators.
                Assert.Equal("0011223344AA", rig.StandIn.Info["MAC"]);
                Ui.Click(form, "btnClear");
                // Clear runs first, so AA appearing in the last box afterwards must have come from
                // the read.
                Ui.Click(form, "btnRead");
                Assert.Equal("AA", Ui.Get<TextBox>(form, "txtMAC6").Text);
            }
        }
    }
}
