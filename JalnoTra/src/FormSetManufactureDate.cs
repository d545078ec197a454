/*
 * Lets the user pick a date and sends it as one ASCII text command to the printer given through
 * SetPrinter, which must be called before the Setting button is used. Load puts today's date in
 * the picker. Each Setting click opens the port if it is closed, writes the command, shows a
 * success message and then closes the port in the finally block, whether or not the write failed.
 */
namespace JalnoTra
{
    using BRITETO.Printer;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;

    public class FormSetManufactureDate : Form
    {
        private BRITETO.Printer.BasePrinter printer;
        private IContainer components;
        private Label label1;
        private Button btnClose;
        private Button btnSetting;
        private DateTimePicker dtManufacture;

        public FormSetManufactureDate()
        {
            this.InitializeComponent();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void btnSetting_Click(object sender, EventArgs e)
        {
            try
            {
                if (!this.printer.IsPortOpen)
                {
                    this.printer.OpenPort();
                }
                // Only the date part is sent, as eight digits (year, month, day, no separators)
                // after the command word, ended by CR LF.
                byte[] bytes = Encoding.GetEncoding("ASCII").GetBytes("ZZZSETDATE " + string.Format("{0:yyyyMMdd}", this.dtManufacture.Value.Date) + "\r\n");
                this.printer.WriteData(bytes, bytes.Length);
                MessageBox.Show(MyResources.sendCodeSuccess);
            }
            catch (Exception exception)
            {
                // If any step throws, the success message is skipped and the shared handler gets
                // the exception, with this form as the source.
                CurrentProvider.ExceptionHandler.ProcessException(this, exception);
            }
            finally
            {
                // This runs even if the port was already open before the click, so the port is
                // always closed when the handler returns.
                this.printer.ClosePort();
            }
        }

        private void FormSetManufactureDate_Load(object sender, EventArgs e)
        {
            this.dtManufacture.Value = DateTime.Now;
        }

        public void SetPrinter(BRITETO.Printer.BasePrinter print)
        {
            this.printer = print;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormSetManufactureDate));
            this.label1 = new Label();
            this.btnClose = new Button();
            this.btnSetting = new Button();
            this.dtManufacture = new DateTimePicker();
            base.SuspendLayout();
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            resources.ApplyResources(this.btnSetting, "btnSetting");
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.UseVisualStyleBackColor = true;
            this.btnSetting.Click += new EventHandler(this.btnSetting_Click);
            resources.ApplyResources(this.dtManufacture, "dtManufacture");
            this.dtManufacture.Name = "dtManufacture";
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.dtManufacture);
            base.Controls.Add(this.btnSetting);
            base.Controls.Add(this.btnClose);
            base.Controls.Add(this.label1);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FormSetManufactureDate";
            base.ShowIcon = false;
            base.Load += new EventHandler(this.FormSetManufactureDate_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
