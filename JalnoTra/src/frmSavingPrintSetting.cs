/*
 * Reads five printer settings into drop-down lists and writes them back, where each list's
 * selected index is the value exchanged with the printer in both directions. Load opens the port
 * from SetPrinter, which must be called before the form is shown, and calls ReadSetting only if
 * the port is open. FormClosed closes the port, so it stays open for the life of the form and the
 * Setting handler writes without reopening it. The order of items in each list must therefore
 * match the printer's numbering for that setting.
 */
namespace JalnoTra
{
    using BRITETO.Printer;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;

    public class frmSavingPrintSetting : Form
    {
        private BRITETO.Printer.BasePrinter printer;
        private IContainer components;
        private Label label1;
        private ComboBox cmbMoreTopSpace;
        private ComboBox cmbMoreBottonSpace;
        private Label label2;
        private ComboBox cmbVerticalSpacingSaving;
        private Label label3;
        private ComboBox cmbNewLineSaving;
        private Label label4;
        private ComboBox cmbHeightOfBarcode;
        private Label label5;
        private Button btnQuit;
        private Button btnSetting;

        public frmSavingPrintSetting()
        {
            this.InitializeComponent();
        }

        private void btnQuit_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void btnSetting_Click(object sender, EventArgs e)
        {
            // Every index is cast into the command below, so an unselected list (-1) must be
            // rejected before anything is sent.
            if (this.cmbMoreTopSpace.SelectedIndex < 0 || this.cmbMoreBottonSpace.SelectedIndex < 0 || this.cmbVerticalSpacingSaving.SelectedIndex < 0
                || this.cmbNewLineSaving.SelectedIndex < 0 || this.cmbHeightOfBarcode.SelectedIndex < 0)
            {
                MessageBox.Show(MyResources.SavingSettingError);
                return;
            }
            try
            {
                // Three writes go out in a fixed order: this opening command, the values block,
                // then the closing command. The success message appears only if all three return
                // without throwing.
                byte[] command = new byte[] { 
                    0x1d, 0x28, 0x45, 3, 0, 1, 0x49, 0x4e
                 };
                this.printer.WriteData(command, 8);
                // Each setting takes three bytes: a key, its index, and a zero. The keys 0x65 to
                // 0x69 are the same ones ReadSetting queries. For example, a top-space index of 1
                // gives 0x65, 1, 0.
                byte[] buffer = new byte[] { 
                    0x1d, 0x28, 0x45, 0x10, 0, 5, 0x65, (byte) this.cmbMoreTopSpace.SelectedIndex, 0, 0x66, (byte) this.cmbMoreBottonSpace.SelectedIndex, 0, 0x67, (byte) this.cmbVerticalSpacingSaving.SelectedIndex, 0, 0x68, (byte) this.cmbNewLineSaving.SelectedIndex, 
                    0, 0x69, (byte) this.cmbHeightOfBarcode.SelectedIndex, 0
                 };
                this.printer.WriteData(buffer, buffer.Length);
                command = new byte[] { 
                    0x1d, 0x28, 0x45, 4, 0, 2, 0x4f, 0x55, 0x54
                 };
                this.printer.WriteData(command, 9);
                MessageBox.Show(MyResources.SavingSettingOK);
                // Closing raises FormClosed, which releases the port.
                base.Close();
            }
            catch (Exception)
            {
                // The same text as the validation message is shown, and the form stays open so the
                // user can try again.
                MessageBox.Show(MyResources.SavingSettingError);
            }
        }

        private void frmSavingPrintSetting_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (this.printer.IsPortOpen)
            {
                this.printer.ClosePort();
            }
        }

        private void frmSavingPrintSetting_Load(object sender, EventArgs e)
        {
            // If Load leaves the port closed, ReadSetting is skipped and all lists stay
            // unselected, so Setting refuses to send until all five are chosen by hand.
            if (!this.printer.IsPortOpen)
            {
                this.printer.OpenPort();
            }
            if (!this.printer.IsPortOpen)
            {
                MessageBox.Show(MyResources.ConnectError);
            }
            else
            {
                this.ReadSetting();
            }
        }

        public void SetPrinter(BRITETO.Printer.BasePrinter pr)
        {
            this.printer = pr;
        }

        /// <summary>
        /// Queries the settings one at a time, reusing one query array and changing only its last
        /// byte to the next key. It stops at the first bad reply, names that setting by its label
        /// text in the error, and leaves the later lists unselected.
        /// </summary>
        private void ReadSetting()
        {
            byte[] buffer = new byte[0xff];
            byte[] query = new byte[] { 
                0x1d, 40, 0x45, 2, 0, 6, 0x65
             };
            this.printer.WriteData(query, 7);
            // The pause gives the printer time to answer before the read.
            Thread.Sleep(50);
            this.printer.ReadDataUtilEOF(buffer, 0, 0, 20);
            // Byte 6 of the reply holds the value as a digit character; anything below 0x30 counts
            // as no valid answer. A reply byte of 0x31 selects index 1.
            if (buffer[6] < 0x30)
            {
                MessageBox.Show(this.label1.Text + Environment.NewLine + MyResources.ReciveDataError);
            }
            else
            {
                this.cmbMoreTopSpace.SelectedIndex = buffer[6] - 0x30;
                // Only the key byte changes between queries, and the replies are read into the
                // same buffer.
                query[6] = 0x66;
                this.printer.WriteData(query, 7);
                Thread.Sleep(50);
                this.printer.ReadDataUtilEOF(buffer, 0, 0, 20);
                if (buffer[6] < 0x30)
                {
                    MessageBox.Show(this.label2.Text + Environment.NewLine + MyResources.ReciveDataError);
                }
                else
                {
                    this.cmbMoreBottonSpace.SelectedIndex = buffer[6] - 0x30;
                    query[6] = 0x67;
                    this.printer.WriteData(query, 7);
                    Thread.Sleep(50);
                    this.printer.ReadDataUtilEOF(buffer, 0, 0, 20);
                    if (buffer[6] < 0x30)
                    {
                        MessageBox.Show(this.label3.Text + Environment.NewLine + MyResources.ReciveDataError);
                    }
                    else
                    {
                        this.cmbVerticalSpacingSaving.SelectedIndex = buffer[6] - 0x30;
                        query[6] = 0x68;
                        this.printer.WriteData(query, 7);
                        Thread.Sleep(50);
                        this.printer.ReadDataUtilEOF(buffer, 0, 0, 20);
                        if (buffer[6] < 0x30)
                        {
                            MessageBox.Show(this.label4.Text + Environment.NewLine + MyResources.ReciveDataError);
                        }
                        else
                        {
                            this.cmbNewLineSaving.SelectedIndex = buffer[6] - 0x30;
                            query[6] = 0x69;
                            this.printer.WriteData(query, 7);
                            Thread.Sleep(50);
                            this.printer.ReadDataUtilEOF(buffer, 0, 0, 20);
                            if (buffer[6] < 0x30)
                            {
                                MessageBox.Show(this.label5.Text + Environment.NewLine + MyResources.ReciveDataError);
                            }
                            else
                            {
                                // The last setting ends the chain; there is no overall success
                                // message.
                                this.cmbHeightOfBarcode.SelectedIndex = buffer[6] - 0x30;
                            }
                        }
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The first two lists get two items and the other three get four, so their valid indices
        /// are 0–1 and 0–3.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmSavingPrintSetting));
            this.label1 = new Label();
            this.cmbMoreTopSpace = new ComboBox();
            this.cmbMoreBottonSpace = new ComboBox();
            this.label2 = new Label();
            this.cmbVerticalSpacingSaving = new ComboBox();
            this.label3 = new Label();
            this.cmbNewLineSaving = new ComboBox();
            this.label4 = new Label();
            this.cmbHeightOfBarcode = new ComboBox();
            this.label5 = new Label();
            this.btnQuit = new Button();
            this.btnSetting = new Button();
            base.SuspendLayout();
            resources.ApplyResources(this.label1, "label1");
            this.label1.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.label1.Name = "label1";
            resources.ApplyResources(this.cmbMoreTopSpace, "cmbMoreTopSpace");
            this.cmbMoreTopSpace.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbMoreTopSpace.FormattingEnabled = true;
            this.cmbMoreTopSpace.Items.AddRange(new object[] { resources.GetString("cmbMoreTopSpace.Items"), resources.GetString("cmbMoreTopSpace.Items1") });
            this.cmbMoreTopSpace.Name = "cmbMoreTopSpace";
            resources.ApplyResources(this.cmbMoreBottonSpace, "cmbMoreBottonSpace");
            this.cmbMoreBottonSpace.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbMoreBottonSpace.FormattingEnabled = true;
            this.cmbMoreBottonSpace.Items.AddRange(new object[] { resources.GetString("cmbMoreBottonSpace.Items"), resources.GetString("cmbMoreBottonSpace.Items1") });
            this.cmbMoreBottonSpace.Name = "cmbMoreBottonSpace";
            resources.ApplyResources(this.label2, "label2");
            this.label2.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.label2.Name = "label2";
            resources.ApplyResources(this.cmbVerticalSpacingSaving, "cmbVerticalSpacingSaving");
            this.cmbVerticalSpacingSaving.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbVerticalSpacingSaving.FormattingEnabled = true;
            this.cmbVerticalSpacingSaving.Items.AddRange(new object[] { resources.GetString("cmbVerticalSpacingSaving.Items"), resources.GetString("cmbVerticalSpacingSaving.Items1"), resources.GetString("cmbVerticalSpacingSaving.Items2"), resources.GetString("cmbVerticalSpacingSaving.Items3") });
            this.cmbVerticalSpacingSaving.Name = "cmbVerticalSpacingSaving";
            resources.ApplyResources(this.label3, "label3");
            this.label3.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.label3.Name = "label3";
            resources.ApplyResources(this.cmbNewLineSaving, "cmbNewLineSaving");
            this.cmbNewLineSaving.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbNewLineSaving.FormattingEnabled = true;
            this.cmbNewLineSaving.Items.AddRange(new object[] { resources.GetString("cmbNewLineSaving.Items"), resources.GetString("cmbNewLineSaving.Items1"), resources.GetString("cmbNewLineSaving.Items2"), resources.GetString("cmbNewLineSaving.Items3") });
            this.cmbNewLineSaving.Name = "cmbNewLineSaving";
            resources.ApplyResources(this.label4, "label4");
            this.label4.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.label4.Name = "label4";
            resources.ApplyResources(this.cmbHeightOfBarcode, "cmbHeightOfBarcode");
            this.cmbHeightOfBarcode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbHeightOfBarcode.FormattingEnabled = true;
            this.cmbHeightOfBarcode.Items.AddRange(new object[] { resources.GetString("cmbHeightOfBarcode.Items"), resources.GetString("cmbHeightOfBarcode.Items1"), resources.GetString("cmbHeightOfBarcode.Items2"), resources.GetString("cmbHeightOfBarcode.Items3") });
            this.cmbHeightOfBarcode.Name = "cmbHeightOfBarcode";
            resources.ApplyResources(this.label5, "label5");
            this.label5.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.label5.Name = "label5";
            resources.ApplyResources(this.btnQuit, "btnQuit");
            this.btnQuit.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.btnQuit.Name = "btnQuit";
            this.btnQuit.UseVisualStyleBackColor = true;
            this.btnQuit.Click += new EventHandler(this.btnQuit_Click);
            resources.ApplyResources(this.btnSetting, "btnSetting");
            this.btnSetting.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.UseVisualStyleBackColor = true;
            this.btnSetting.Click += new EventHandler(this.btnSetting_Click);
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.btnSetting);
            base.Controls.Add(this.btnQuit);
            base.Controls.Add(this.cmbHeightOfBarcode);
            base.Controls.Add(this.label5);
            base.Controls.Add(this.cmbNewLineSaving);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.cmbVerticalSpacingSaving);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.cmbMoreBottonSpace);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.cmbMoreTopSpace);
            base.Controls.Add(this.label1);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmSavingPrintSetting";
            base.ShowIcon = false;
            base.FormClosed += new FormClosedEventHandler(this.frmSavingPrintSetting_FormClosed);
            base.Load += new EventHandler(this.frmSavingPrintSetting_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
