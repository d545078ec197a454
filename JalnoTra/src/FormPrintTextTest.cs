/*
 * Sends a test print of typed text to a printer passed in through SetPrinter. When the printer's
 * TSC_Protocol equals TscProtocol, btnPrint_Click builds a TSC command script from the text and
 * the width and height boxes; otherwise it sends the trimmed text as is. The language checkbox
 * enables a combo whose selection stores an encoding name in its Tag, and both print paths pass
 * that name when the box is checked or an empty string when it is not. SetPrinter is expected to
 * run before the print button is used, since both it and the click handler read printer.
 */
using System;
using System.Windows.Forms;
using BRITETO.Printer;
using BRITETO;

namespace JalnoTra
{
    public partial class FormPrintTextTest : Form
    {
        
        /// <summary>
        /// Null until SetPrinter assigns it.
        /// </summary>
        private BasePrinter printer;

        /// <summary>
        /// The protocol value compared with printer.TSC_Protocol, both to pick the print path and
        /// to show or hide the size group box.
        /// </summary>
        public int TscProtocol = 1;

        public FormPrintTextTest()
        {
            InitializeComponent();
        }

        public void SetPrinter(BasePrinter pr)
        {
            printer = pr;
            // The printable width and height boxes are shown only for a TSC printer, because only
            // the TSC path reads them.
            grgTSC.Visible = TscProtocol == printer.TSC_Protocol;
        }
        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                if (TscProtocol != printer.TSC_Protocol)
                {
                    // Non-TSC path: leading and trailing whitespace is trimmed and the text goes
                    // out without any command wrapping.
                    printer.PrintText(txtPrintText.Text.Trim(), chkSelectLanguage.Checked ? cmbLanguage.Tag.ToString() : "", 3, false);
                }
                else
                {
                    string strQuery = "CLS\r\n";
                    // A non-integer such as "12.5" makes int.Parse throw, which the catch below
                    // reports. CheckValue normally turns such text into "10" when the box loses
                    // focus.
                    strQuery += string.Format("SIZE {0} mm,{1} mm\r\n", int.Parse(txtPrintableWidth.Text), int.Parse(txtPrintableHeigh.Text));
                    // CRLF is first reduced to LF so that splitting on '\n' leaves no stray '\r'.
                    // Each resulting line, empty ones included, becomes one TEXT command.
                    string[] TSCText = txtPrintText.Text.Replace("\r\n", "\n").Split('\n');
                    // Lines start at x 10 and y 10 and move down 30 per line, so three lines are
                    // placed at y = 10, 40 and 70.
                    int x = 10;
                    int y = 10;
                    foreach (string line in TSCText)
                    {
                        // TEXT uses font "3", rotation 0 and scale 1 by 1. Each double quote in
                        // the line is replaced with the \["] escape so it cannot close the quoted
                        // string early.
                        strQuery += string.Format("TEXT {0},{1},\"3\",0,1,1,\"{2}\"", x, y, line.Replace("\"", "\\[\"]")) + "\r\n";
                        y += 30;
                    }
                    // PRINT 1 prints one copy of the buffer built after CLS.
                    strQuery += "PRINT 1\r\n";
                    // The whole script goes out in one call. Unlike the other path, the text lines
                    // are not trimmed, and the third argument is 0 instead of 3.
                    printer.PrintText(strQuery, chkSelectLanguage.Checked ? cmbLanguage.Tag.ToString() : "", 0, false);
                }

            }
            catch (Exception ex)
            {
                // Any failure, such as a parse error or an unset printer, is shown as the resource
                // message followed by the exception text.
                System.Windows.Forms.MessageBox.Show(MyResources.PrintTextError + ex);
            }
        }
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// KeyPress filter shared by both size boxes: it lets through digits, '.' and backspace and
        /// suppresses every other typed key. Pasted text is not filtered here.
        /// </summary>
        private void CheckImportNumber(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if ((e.KeyChar < '0') || (e.KeyChar > '9'))
            {
                if ((e.KeyChar.ToString() != ".") && (e.KeyChar != '\b'))
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Leave handler shared by both size boxes; sender picks which box is clamped into 10 to
        /// 500.
        /// </summary>
        private void CheckValue(object sender, EventArgs e)
        {
            if (sender.Equals(txtPrintableWidth))
            {
                int width;
                // If TryParse fails, width stays 0, so text like "abc" is replaced with "10". For
                // example, "600" becomes "500" and "20" is left as typed.
                int.TryParse(txtPrintableWidth.Text.Trim(), out width);
                //限制可打印宽度不能大于500mm
                if (width > 500)
                {
                    txtPrintableWidth.Text = "500";
                }
                //限制可打印宽度不能小于10mm
                if (width < 10)
                {
                    txtPrintableWidth.Text = "10";
                }
            }
            else if (sender.Equals(txtPrintableHeigh))
            {
                int height;
                // Same clamping for height: unparsable text becomes 0 and is then replaced with
                // "10".
                int.TryParse(txtPrintableHeigh.Text.Trim(), out height);
                //限制可打印高度不能大于500mm
                if (height > 500)
                {
                    txtPrintableHeigh.Text = "500";
                }
                //限制可打印高度不能小于10mm
                if (height < 10)
                {
                    txtPrintableHeigh.Text = "10";
                }
            }
        }

        private void FormPrintTextTest_Load(object sender, EventArgs e)
        {
            // The combo stays disabled until chkSelectLanguage is checked.
            cmbLanguage.Enabled = false;
            // Only these eight names are offered, and each has a matching case in
            // cmbLanguage_SelectedIndexChanged that sets an encoding name.
            cmbLanguage.Items.Add("Chinese Simplified");
            cmbLanguage.Items.Add("Chinese Traditional");
            cmbLanguage.Items.Add("PC437(USA:Standard Europe)");
            cmbLanguage.Items.Add("Katakana");
            cmbLanguage.Items.Add("PC866(Cyrillic #2)");
            cmbLanguage.Items.Add("TIS18(Thai)");
            cmbLanguage.Items.Add("PC864(Arabic)");
            cmbLanguage.Items.Add("Iran II");

        }

        private void cmbLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Maps the displayed name to an encoding name kept in Tag, which btnPrint_Click passes
            // to PrintText. For example, "Chinese Traditional" stores "big5".
            switch (cmbLanguage.Text)
            {
                case "Chinese Simplified":
                    cmbLanguage.Tag = "gb2312";
                    break;
                case "Chinese Traditional":
                    cmbLanguage.Tag = "big5";
                    break;
                case "PC437(USA:Standard Europe)":
                    cmbLanguage.Tag = "iso-8859-1";
                    break;
                case "Katakana":
                    cmbLanguage.Tag = "Shift_JIS";
                    break;
                case "PC850(Multilingual)":
                    cmbLanguage.Tag = "iso-8859-3";
                    break;
                case "PC860(Portuguese)":
                    cmbLanguage.Tag = "iso-8859-6";
                    break;
                case "PC863(Canadian-French)":
                    cmbLanguage.Tag = "iso-8859-1";
                    break;
                case "PC865(Nordic)":
                    cmbLanguage.Tag = "iso-8859-1";
                    break;
                case "PC857(Turkish)":
                    cmbLanguage.Tag = "iso-8859-3";
                    break;
                case "PC737(Greek)":
                    cmbLanguage.Tag = "iso-8859-7";
                    break;
                case "iso-8859-7(Greek)":
                    cmbLanguage.Tag = "iso-8859-7";
                    break;
                case "WPC1252":
                    cmbLanguage.Tag = "iso-8859-1";
                    break;
                case "PC866(Cyrillic #2)":
                    cmbLanguage.Tag = "cp866";
                    break;
                case "PC852(Latin 2)":
                    cmbLanguage.Tag = "iso-8859-2";
                    break;
                case "PC858(Euro)":
                    cmbLanguage.Tag = "iso-8859-15";
                    break;
                case "KU42":
                    cmbLanguage.Tag = "iso-8859-11";
                    break;
                case "TIS11(Thai)":
                    cmbLanguage.Tag = "iso-8859-11";
                    break;
                case "TIS18(Thai)":
                    cmbLanguage.Tag = "iso-8859-11";
                    break;
                case "PC720":
                    cmbLanguage.Tag = "iso-8859-6";
                    break;
                case "WPC775":
                    cmbLanguage.Tag = "iso-8859-1";
                    break;
                case "PC855(Cyrillic)":
                    cmbLanguage.Tag = "iso-8859-5";
                    break;
                case "PC862(Hebrew)":
                    cmbLanguage.Tag = "iso-8859-8";
                    break;
                case "PC864(Arabic)":
                    cmbLanguage.Tag = "iso-8859-6";
                    break;
                case "iso-8859-2(Latin2)":
                    cmbLanguage.Tag = "iso-8859-2";
                    break;
                case "iso-8859-15(Latin9)":
                    cmbLanguage.Tag = "iso-8859-15";
                    break;
                case "WPC1250":
                    cmbLanguage.Tag = "iso-8859-2";
                    break;
                case "WPC1251(Cyrillic)":
                    cmbLanguage.Tag = "iso-8859-5";
                    break;
                case "WPC1253":
                    cmbLanguage.Tag = "iso-8859-7";
                    break;
                case "WPC1254":
                    cmbLanguage.Tag = "iso-8859-3";
                    break;
                case "WPC1255":
                    cmbLanguage.Tag = "iso-8859-8";
                    break;
                case "WPC1256":
                    cmbLanguage.Tag = "iso-8859-6";
                    break;
                case "WPC1257":
                    cmbLanguage.Tag = "iso-8859-1";
                    break;
                case "WPC1258":
                    cmbLanguage.Tag = "CP1258";
                    break;
                case "MIK(Cyrillic/Bulgarian)":
                    cmbLanguage.Tag = "iso-8859-15";
                    break;
                case "CP755(East Europe,Latvian 2)":
                    cmbLanguage.Tag = "iso-8859-5";
                    break;
                case "Iran":
                    cmbLanguage.Tag = "iso-8859-6";
                    break;
                case "Iran II":
                    cmbLanguage.Tag = "iso-8859-6";
                    break;
                case "Latvian":
                    cmbLanguage.Tag = "iso-8859-4";
                    break;
                case "ISO-8859-1(West Europe)":
                    cmbLanguage.Tag = "iso-8859-1";
                    break;
                case "ISO-8859-3(Latin 3)":
                    cmbLanguage.Tag = "iso-8859-3";
                    break;
                case "ISO-8859-4(Baltic)":
                    cmbLanguage.Tag = "iso-8859-4";
                    break;
                case "ISO-8859-5(Cyrillic)":
                    cmbLanguage.Tag = "iso-8859-5";
                    break;
                case "ISO-8859-6(Arabic)":
                    cmbLanguage.Tag = "iso-8859-6";
                    break;
                case "ISO-8859-8(Hebrew)":
                    cmbLanguage.Tag = "iso-8859-8";
                    break;
                case "ISO-8859-9(Turkish)":
                    cmbLanguage.Tag = "iso-8859-9";
                    break;
                case "PC856":
                    cmbLanguage.Tag = "iso-8859-8";
                    break;
                case "ABICOMP":
                    cmbLanguage.Tag = "iso-8859-15";
                    break;
                // Text with no matching case leaves Tag at its previous value.
                default:
                    break;
            }
        }

        private void chkSelectLanguage_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking leaves Tag as it was. btnPrint_Click then passes an empty string instead
            // of reading Tag.
            cmbLanguage.Enabled = chkSelectLanguage.Checked;
            if (chkSelectLanguage.Checked && cmbLanguage.Tag == null)
            {
                // Setting SelectedIndex raises SelectedIndexChanged, which stores "gb2312" in Tag,
                // so a checked box never leaves Tag null when printing.
                cmbLanguage.SelectedIndex = 0;
            }
        }
    }
}
