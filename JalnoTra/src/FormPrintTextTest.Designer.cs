namespace JalnoTra
{
    partial class FormPrintTextTest
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPrintTextTest));
            this.btnPrint = new System.Windows.Forms.Button();
            this.labPrompt = new System.Windows.Forms.Label();
            this.txtPrintText = new System.Windows.Forms.TextBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.grgTSC = new System.Windows.Forms.GroupBox();
            this.txtPrintableHeigh = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtPrintableWidth = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.cmbLanguage = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkSelectLanguage = new System.Windows.Forms.CheckBox();
            this.grgTSC.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnPrint
            // 
            resources.ApplyResources(this.btnPrint, "btnPrint");
            this.btnPrint.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // labPrompt
            // 
            resources.ApplyResources(this.labPrompt, "labPrompt");
            this.labPrompt.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.labPrompt.Name = "labPrompt";
            // 
            // txtPrintText
            // 
            resources.ApplyResources(this.txtPrintText, "txtPrintText");
            this.txtPrintText.Name = "txtPrintText";
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // grgTSC
            // 
            resources.ApplyResources(this.grgTSC, "grgTSC");
            this.grgTSC.Controls.Add(this.txtPrintableHeigh);
            this.grgTSC.Controls.Add(this.label4);
            this.grgTSC.Controls.Add(this.label3);
            this.grgTSC.Controls.Add(this.label2);
            this.grgTSC.Controls.Add(this.txtPrintableWidth);
            this.grgTSC.Controls.Add(this.label1);
            this.grgTSC.Name = "grgTSC";
            this.grgTSC.TabStop = false;
            // 
            // txtPrintableHeigh
            // 
            resources.ApplyResources(this.txtPrintableHeigh, "txtPrintableHeigh");
            this.txtPrintableHeigh.Name = "txtPrintableHeigh";
            this.txtPrintableHeigh.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CheckImportNumber);
            this.txtPrintableHeigh.Leave += new System.EventHandler(this.CheckValue);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.label2.Name = "label2";
            // 
            // txtPrintableWidth
            // 
            resources.ApplyResources(this.txtPrintableWidth, "txtPrintableWidth");
            this.txtPrintableWidth.Name = "txtPrintableWidth";
            this.txtPrintableWidth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CheckImportNumber);
            this.txtPrintableWidth.Leave += new System.EventHandler(this.CheckValue);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.label1.Name = "label1";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.label6.Name = "label6";
            // 
            // cmbLanguage
            // 
            resources.ApplyResources(this.cmbLanguage, "cmbLanguage");
            this.cmbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLanguage.FormattingEnabled = true;
            this.cmbLanguage.Name = "cmbLanguage";
            this.cmbLanguage.SelectedIndexChanged += new System.EventHandler(this.cmbLanguage_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.cmbLanguage);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // chkSelectLanguage
            // 
            resources.ApplyResources(this.chkSelectLanguage, "chkSelectLanguage");
            this.chkSelectLanguage.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.chkSelectLanguage.Name = "chkSelectLanguage";
            this.chkSelectLanguage.UseVisualStyleBackColor = true;
            this.chkSelectLanguage.CheckedChanged += new System.EventHandler(this.chkSelectLanguage_CheckedChanged);
            // 
            // FormPrintTextTest
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtPrintText);
            this.Controls.Add(this.chkSelectLanguage);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.grgTSC);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.labPrompt);
            this.Controls.Add(this.btnPrint);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormPrintTextTest";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.FormPrintTextTest_Load);
            this.grgTSC.ResumeLayout(false);
            this.grgTSC.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Label labPrompt;
        private System.Windows.Forms.TextBox txtPrintText;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.GroupBox grgTSC;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtPrintableHeigh;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtPrintableWidth;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cmbLanguage;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox chkSelectLanguage;
    }
}
