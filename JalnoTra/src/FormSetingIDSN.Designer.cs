namespace JalnoTra
{
    partial class FormSetingIDSN
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSetingIDSN));
            this.labID = new System.Windows.Forms.Label();
            this.labSN = new System.Windows.Forms.Label();
            this.txtPrinterID = new System.Windows.Forms.TextBox();
            this.txtPrinterSN = new System.Windows.Forms.TextBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.groupDeviceInfo = new System.Windows.Forms.GroupBox();
            this.cmbHTPN = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.chkHTPN = new System.Windows.Forms.CheckBox();
            this.chkSNL = new System.Windows.Forms.CheckBox();
            this.txtSNL = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtMAC6 = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnEditPN = new System.Windows.Forms.Button();
            this.cmbPrinterName = new System.Windows.Forms.ComboBox();
            this.rdoPNF = new System.Windows.Forms.RadioButton();
            this.rdoPNP = new System.Windows.Forms.RadioButton();
            this.checkPrinterName = new System.Windows.Forms.CheckBox();
            this.labPrintName = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.txtMAC5 = new System.Windows.Forms.TextBox();
            this.txtMAC4 = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.txtMAC3 = new System.Windows.Forms.TextBox();
            this.txtMAC2 = new System.Windows.Forms.TextBox();
            this.txtMAC1 = new System.Windows.Forms.TextBox();
            this.checkMACAddress = new System.Windows.Forms.CheckBox();
            this.lblMACAddress = new System.Windows.Forms.Label();
            this.checkPrintSN = new System.Windows.Forms.CheckBox();
            this.checkPrintID = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnEditFN = new System.Windows.Forms.Button();
            this.cmbFactoryInfo = new System.Windows.Forms.ComboBox();
            this.rdoFIF = new System.Windows.Forms.RadioButton();
            this.rdoFIP = new System.Windows.Forms.RadioButton();
            this.checkFactoryInfo = new System.Windows.Forms.CheckBox();
            this.labFactoryInfo = new System.Windows.Forms.Label();
            this.btnWrite = new System.Windows.Forms.Button();
            this.btnRead = new System.Windows.Forms.Button();
            this.btnPrintIDSN = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.btnIsnotChecked = new System.Windows.Forms.Button();
            this.btnCD = new System.Windows.Forms.Button();
            this.groupDeviceInfo.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // labID
            // 
            resources.ApplyResources(this.labID, "labID");
            this.labID.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.labID.Name = "labID";
            // 
            // labSN
            // 
            resources.ApplyResources(this.labSN, "labSN");
            this.labSN.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.labSN.Name = "labSN";
            // 
            // txtPrinterID
            // 
            resources.ApplyResources(this.txtPrinterID, "txtPrinterID");
            this.txtPrinterID.Name = "txtPrinterID";
            // 
            // txtPrinterSN
            // 
            resources.ApplyResources(this.txtPrinterSN, "txtPrinterSN");
            this.txtPrinterSN.Name = "txtPrinterSN";
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnDo);
            // 
            // groupDeviceInfo
            // 
            resources.ApplyResources(this.groupDeviceInfo, "groupDeviceInfo");
            this.groupDeviceInfo.Controls.Add(this.cmbHTPN);
            this.groupDeviceInfo.Controls.Add(this.label2);
            this.groupDeviceInfo.Controls.Add(this.chkHTPN);
            this.groupDeviceInfo.Controls.Add(this.chkSNL);
            this.groupDeviceInfo.Controls.Add(this.txtSNL);
            this.groupDeviceInfo.Controls.Add(this.label1);
            this.groupDeviceInfo.Controls.Add(this.txtMAC6);
            this.groupDeviceInfo.Controls.Add(this.label19);
            this.groupDeviceInfo.Controls.Add(this.groupBox1);
            this.groupDeviceInfo.Controls.Add(this.label20);
            this.groupDeviceInfo.Controls.Add(this.txtMAC5);
            this.groupDeviceInfo.Controls.Add(this.txtMAC4);
            this.groupDeviceInfo.Controls.Add(this.label16);
            this.groupDeviceInfo.Controls.Add(this.label17);
            this.groupDeviceInfo.Controls.Add(this.label18);
            this.groupDeviceInfo.Controls.Add(this.txtMAC3);
            this.groupDeviceInfo.Controls.Add(this.txtMAC2);
            this.groupDeviceInfo.Controls.Add(this.txtMAC1);
            this.groupDeviceInfo.Controls.Add(this.checkMACAddress);
            this.groupDeviceInfo.Controls.Add(this.lblMACAddress);
            this.groupDeviceInfo.Controls.Add(this.checkPrintSN);
            this.groupDeviceInfo.Controls.Add(this.checkPrintID);
            this.groupDeviceInfo.Controls.Add(this.txtPrinterID);
            this.groupDeviceInfo.Controls.Add(this.labID);
            this.groupDeviceInfo.Controls.Add(this.txtPrinterSN);
            this.groupDeviceInfo.Controls.Add(this.labSN);
            this.groupDeviceInfo.Controls.Add(this.groupBox2);
            this.groupDeviceInfo.Name = "groupDeviceInfo";
            this.groupDeviceInfo.TabStop = false;
            // 
            // cmbHTPN
            // 
            resources.ApplyResources(this.cmbHTPN, "cmbHTPN");
            this.cmbHTPN.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbHTPN.FormattingEnabled = true;
            this.cmbHTPN.Items.AddRange(new object[] {
            resources.GetString("cmbHTPN.Items"),
            resources.GetString("cmbHTPN.Items1"),
            resources.GetString("cmbHTPN.Items2"),
            resources.GetString("cmbHTPN.Items3"),
            resources.GetString("cmbHTPN.Items4"),
            resources.GetString("cmbHTPN.Items5")});
            this.cmbHTPN.Name = "cmbHTPN";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.label2.Name = "label2";
            // 
            // chkHTPN
            // 
            resources.ApplyResources(this.chkHTPN, "chkHTPN");
            this.chkHTPN.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.chkHTPN.Name = "chkHTPN";
            this.chkHTPN.UseVisualStyleBackColor = true;
            // 
            // chkSNL
            // 
            resources.ApplyResources(this.chkSNL, "chkSNL");
            this.chkSNL.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.chkSNL.Name = "chkSNL";
            this.chkSNL.UseVisualStyleBackColor = true;
            this.chkSNL.CheckedChanged += new System.EventHandler(this.chkSNL_CheckedChanged);
            // 
            // txtSNL
            // 
            resources.ApplyResources(this.txtSNL, "txtSNL");
            this.txtSNL.Name = "txtSNL";
            this.txtSNL.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CheckImportNumber);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.label1.Name = "label1";
            // 
            // txtMAC6
            // 
            resources.ApplyResources(this.txtMAC6, "txtMAC6");
            this.txtMAC6.Name = "txtMAC6";
            this.txtMAC6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CheckMAC);
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.label19.Name = "label19";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.btnEditPN);
            this.groupBox1.Controls.Add(this.cmbPrinterName);
            this.groupBox1.Controls.Add(this.rdoPNF);
            this.groupBox1.Controls.Add(this.rdoPNP);
            this.groupBox1.Controls.Add(this.checkPrinterName);
            this.groupBox1.Controls.Add(this.labPrintName);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // btnEditPN
            // 
            resources.ApplyResources(this.btnEditPN, "btnEditPN");
            this.btnEditPN.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.btnEditPN.Name = "btnEditPN";
            this.btnEditPN.UseVisualStyleBackColor = true;
            this.btnEditPN.Click += new System.EventHandler(this.btnEditPN_Click);
            // 
            // cmbPrinterName
            // 
            resources.ApplyResources(this.cmbPrinterName, "cmbPrinterName");
            this.cmbPrinterName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPrinterName.FormattingEnabled = true;
            this.cmbPrinterName.Name = "cmbPrinterName";
            // 
            // rdoPNF
            // 
            resources.ApplyResources(this.rdoPNF, "rdoPNF");
            this.rdoPNF.Checked = true;
            this.rdoPNF.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.rdoPNF.Name = "rdoPNF";
            this.rdoPNF.TabStop = true;
            this.rdoPNF.UseVisualStyleBackColor = true;
            // 
            // rdoPNP
            // 
            resources.ApplyResources(this.rdoPNP, "rdoPNP");
            this.rdoPNP.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.rdoPNP.Name = "rdoPNP";
            this.rdoPNP.UseVisualStyleBackColor = true;
            // 
            // checkPrinterName
            // 
            resources.ApplyResources(this.checkPrinterName, "checkPrinterName");
            this.checkPrinterName.Checked = true;
            this.checkPrinterName.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkPrinterName.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.checkPrinterName.Name = "checkPrinterName";
            this.checkPrinterName.UseVisualStyleBackColor = true;
            this.checkPrinterName.CheckedChanged += new System.EventHandler(this.checkPrinterName_CheckedChanged);
            // 
            // labPrintName
            // 
            resources.ApplyResources(this.labPrintName, "labPrintName");
            this.labPrintName.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.labPrintName.Name = "labPrintName";
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.label20.Name = "label20";
            // 
            // txtMAC5
            // 
            resources.ApplyResources(this.txtMAC5, "txtMAC5");
            this.txtMAC5.Name = "txtMAC5";
            this.txtMAC5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CheckMAC);
            // 
            // txtMAC4
            // 
            resources.ApplyResources(this.txtMAC4, "txtMAC4");
            this.txtMAC4.Name = "txtMAC4";
            this.txtMAC4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CheckMAC);
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.label16.Name = "label16";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.label17.Name = "label17";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.label18.Name = "label18";
            // 
            // txtMAC3
            // 
            resources.ApplyResources(this.txtMAC3, "txtMAC3");
            this.txtMAC3.Name = "txtMAC3";
            this.txtMAC3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CheckMAC);
            // 
            // txtMAC2
            // 
            resources.ApplyResources(this.txtMAC2, "txtMAC2");
            this.txtMAC2.Name = "txtMAC2";
            this.txtMAC2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CheckMAC);
            // 
            // txtMAC1
            // 
            resources.ApplyResources(this.txtMAC1, "txtMAC1");
            this.txtMAC1.Name = "txtMAC1";
            this.txtMAC1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CheckMAC);
            // 
            // checkMACAddress
            // 
            resources.ApplyResources(this.checkMACAddress, "checkMACAddress");
            this.checkMACAddress.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.checkMACAddress.Name = "checkMACAddress";
            this.checkMACAddress.UseVisualStyleBackColor = true;
            // 
            // lblMACAddress
            // 
            resources.ApplyResources(this.lblMACAddress, "lblMACAddress");
            this.lblMACAddress.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.lblMACAddress.Name = "lblMACAddress";
            // 
            // checkPrintSN
            // 
            resources.ApplyResources(this.checkPrintSN, "checkPrintSN");
            this.checkPrintSN.Checked = true;
            this.checkPrintSN.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkPrintSN.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.checkPrintSN.Name = "checkPrintSN";
            this.checkPrintSN.UseVisualStyleBackColor = true;
            // 
            // checkPrintID
            // 
            resources.ApplyResources(this.checkPrintID, "checkPrintID");
            this.checkPrintID.Checked = true;
            this.checkPrintID.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkPrintID.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.checkPrintID.Name = "checkPrintID";
            this.checkPrintID.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.btnEditFN);
            this.groupBox2.Controls.Add(this.cmbFactoryInfo);
            this.groupBox2.Controls.Add(this.rdoFIF);
            this.groupBox2.Controls.Add(this.rdoFIP);
            this.groupBox2.Controls.Add(this.checkFactoryInfo);
            this.groupBox2.Controls.Add(this.labFactoryInfo);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // btnEditFN
            // 
            resources.ApplyResources(this.btnEditFN, "btnEditFN");
            this.btnEditFN.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.btnEditFN.Name = "btnEditFN";
            this.btnEditFN.UseVisualStyleBackColor = true;
            this.btnEditFN.Click += new System.EventHandler(this.btnEditFN_Click);
            // 
            // cmbFactoryInfo
            // 
            resources.ApplyResources(this.cmbFactoryInfo, "cmbFactoryInfo");
            this.cmbFactoryInfo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFactoryInfo.FormattingEnabled = true;
            this.cmbFactoryInfo.Name = "cmbFactoryInfo";
            this.cmbFactoryInfo.SelectedIndexChanged += new System.EventHandler(this.cmbFactoryInfo_SelectedIndexChanged);
            // 
            // rdoFIF
            // 
            resources.ApplyResources(this.rdoFIF, "rdoFIF");
            this.rdoFIF.Checked = true;
            this.rdoFIF.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.rdoFIF.Name = "rdoFIF";
            this.rdoFIF.TabStop = true;
            this.rdoFIF.UseVisualStyleBackColor = true;
            // 
            // rdoFIP
            // 
            resources.ApplyResources(this.rdoFIP, "rdoFIP");
            this.rdoFIP.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.rdoFIP.Name = "rdoFIP";
            this.rdoFIP.UseVisualStyleBackColor = true;
            // 
            // checkFactoryInfo
            // 
            resources.ApplyResources(this.checkFactoryInfo, "checkFactoryInfo");
            this.checkFactoryInfo.Checked = true;
            this.checkFactoryInfo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkFactoryInfo.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.checkFactoryInfo.Name = "checkFactoryInfo";
            this.checkFactoryInfo.UseVisualStyleBackColor = true;
            this.checkFactoryInfo.CheckedChanged += new System.EventHandler(this.checkFactoryInfo_CheckedChanged);
            // 
            // labFactoryInfo
            // 
            resources.ApplyResources(this.labFactoryInfo, "labFactoryInfo");
            this.labFactoryInfo.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.labFactoryInfo.Name = "labFactoryInfo";
            // 
            // btnWrite
            // 
            resources.ApplyResources(this.btnWrite, "btnWrite");
            this.btnWrite.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.btnWrite.Name = "btnWrite";
            this.btnWrite.UseVisualStyleBackColor = true;
            this.btnWrite.Click += new System.EventHandler(this.DO);
            // 
            // btnRead
            // 
            resources.ApplyResources(this.btnRead, "btnRead");
            this.btnRead.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.btnRead.Name = "btnRead";
            this.btnRead.UseVisualStyleBackColor = true;
            this.btnRead.Click += new System.EventHandler(this.DO);
            // 
            // btnPrintIDSN
            // 
            resources.ApplyResources(this.btnPrintIDSN, "btnPrintIDSN");
            this.btnPrintIDSN.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.btnPrintIDSN.Name = "btnPrintIDSN";
            this.btnPrintIDSN.UseVisualStyleBackColor = true;
            this.btnPrintIDSN.Click += new System.EventHandler(this.DO);
            // 
            // btnClear
            // 
            resources.ApplyResources(this.btnClear, "btnClear");
            this.btnClear.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.btnClear.Name = "btnClear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnDo);
            // 
            // btnSelectAll
            // 
            resources.ApplyResources(this.btnSelectAll, "btnSelectAll");
            this.btnSelectAll.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.UseVisualStyleBackColor = true;
            this.btnSelectAll.Click += new System.EventHandler(this.btnDo);
            // 
            // btnIsnotChecked
            // 
            resources.ApplyResources(this.btnIsnotChecked, "btnIsnotChecked");
            this.btnIsnotChecked.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.btnIsnotChecked.Name = "btnIsnotChecked";
            this.btnIsnotChecked.UseVisualStyleBackColor = true;
            this.btnIsnotChecked.Click += new System.EventHandler(this.btnDo);
            // 
            // btnCD
            // 
            resources.ApplyResources(this.btnCD, "btnCD");
            this.btnCD.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.btnCD.Name = "btnCD";
            this.btnCD.UseVisualStyleBackColor = true;
            this.btnCD.Click += new System.EventHandler(this.btnCD_Click);
            // 
            // FormSetingIDSN
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCD);
            this.Controls.Add(this.btnIsnotChecked);
            this.Controls.Add(this.btnSelectAll);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.btnPrintIDSN);
            this.Controls.Add(this.btnRead);
            this.Controls.Add(this.btnWrite);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.groupDeviceInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSetingIDSN";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.FormSetingIDSN_Load);
            this.groupDeviceInfo.ResumeLayout(false);
            this.groupDeviceInfo.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labID;
        private System.Windows.Forms.Label labSN;
        private System.Windows.Forms.TextBox txtPrinterID;
        private System.Windows.Forms.TextBox txtPrinterSN;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.GroupBox groupDeviceInfo;
        private System.Windows.Forms.Button btnWrite;
        private System.Windows.Forms.Button btnRead;
        private System.Windows.Forms.Label labPrintName;
        private System.Windows.Forms.Label labFactoryInfo;
        private System.Windows.Forms.Button btnPrintIDSN;
        private System.Windows.Forms.CheckBox checkPrintSN;
        private System.Windows.Forms.CheckBox checkPrintID;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnSelectAll;
        private System.Windows.Forms.Button btnIsnotChecked;
        private System.Windows.Forms.CheckBox checkMACAddress;
        private System.Windows.Forms.Label lblMACAddress;
        private System.Windows.Forms.TextBox txtMAC6;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox txtMAC5;
        private System.Windows.Forms.TextBox txtMAC4;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox txtMAC3;
        private System.Windows.Forms.TextBox txtMAC2;
        private System.Windows.Forms.TextBox txtMAC1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton rdoFIF;
        private System.Windows.Forms.RadioButton rdoFIP;
        private System.Windows.Forms.CheckBox checkFactoryInfo;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rdoPNF;
        private System.Windows.Forms.RadioButton rdoPNP;
        private System.Windows.Forms.CheckBox checkPrinterName;
        private System.Windows.Forms.Button btnEditPN;
        private System.Windows.Forms.ComboBox cmbPrinterName;
        private System.Windows.Forms.Button btnEditFN;
        private System.Windows.Forms.ComboBox cmbFactoryInfo;
        private System.Windows.Forms.CheckBox chkSNL;
        private System.Windows.Forms.TextBox txtSNL;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnCD;
        private System.Windows.Forms.ComboBox cmbHTPN;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox chkHTPN;
    }
}
