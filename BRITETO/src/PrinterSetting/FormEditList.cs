/*
 * A dialog for editing a list of strings. The list is kept either as the lines of a text file or,
 * when both IniSection and IniKey are set, as one comma-separated value in an INI file. The caller
 * must set ItemName, FilePath and the INI properties before showing the dialog, because Load reads
 * them. Save writes the list back and sets IsSaved; Cancel, or closing the window, leaves both the
 * file and IsSaved untouched.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BRITETO.Printer;

namespace BRITETO.PrinterSetting
{
    /// <summary>
    /// 编辑列表：文本文件的每一行，或 INI 文件某节某键的逗号分隔值
    /// </summary>
    public class FormEditList : Form
    {
        private Label lblItemName;
        private ListBox lstItems;
        private TextBox txtItem;
        private Button btnAdd;
        private Button btnDelete;
        private Button btnSave;
        private Button btnCancel;

        /// <summary>列表中保存的是什么</summary>
        public string ItemName { get; set; }
        public string FilePath { get; set; }
        public string IniSection { get; set; }
        public string IniKey { get; set; }
        /// <summary>用户保存了修改</summary>
        public bool IsSaved { get; private set; }

        public FormEditList()
        {
            InitializeComponent();
        }

        private bool IsIni
        {
            get { return !string.IsNullOrEmpty(IniSection) && !string.IsNullOrEmpty(IniKey); }
        }

        private void FormEditList_Load(object sender, EventArgs e)
        {
            lblItemName.Text = ItemName;
            Text = ItemName;
            lstItems.Items.AddRange(IsIni ? PublicFunction.ReadIniItems(FilePath, IniSection, IniKey) : PublicFunction.ReadLineItems(FilePath));
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (IsIni && txtItem.Text.Contains(","))
            {
                return; // INI 值以逗号分隔，含逗号的项无法保存为一项
            }
            // Items are trimmed and empty ones are dropped. A duplicate is skipped by exact,
            // case-sensitive comparison, and the box is cleared in either case.
            if (txtItem.Text.Trim() != "" && !lstItems.Items.Contains(txtItem.Text.Trim()))
            {
                lstItems.Items.Add(txtItem.Text.Trim());
            }
            txtItem.Text = "";
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (lstItems.SelectedIndex >= 0)
            {
                lstItems.Items.RemoveAt(lstItems.SelectedIndex);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            string[] items = lstItems.Items.Cast<string>().ToArray();
            if (IsIni)
            {
                // Items A and B become the value A,B.
                WriteIniValue(string.Join(",", items));
            }
            else
            {
                // Replaces the whole file with one item per line.
                File.WriteAllLines(FilePath, items);
            }
            IsSaved = true;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 写入 INI 文件中 IniSection 节的 IniKey 键，其余内容不变
        /// </summary>
        private void WriteIniValue(string value)
        {
            List<string> lines = File.Exists(FilePath) ? File.ReadAllLines(FilePath).ToList() : new List<string>();
            // Section headers match after trimming, ignoring case. A missing section, or a missing
            // file, gets the header and key added at the end.
            int section = lines.FindIndex(l => string.Equals(l.Trim(), "[" + IniSection + "]", StringComparison.OrdinalIgnoreCase));
            if (section < 0)
            {
                lines.Add("[" + IniSection + "]");
                lines.Add(IniKey + "=" + value);
            }
            else
            {
                int end = lines.FindIndex(section + 1, l => l.Trim().StartsWith("["));
                end = end < 0 ? lines.Count : end;
                // Only the lines between the header and the next line starting with [ are
                // searched: a header at 2 and the next section at 5 give start 3 and count 2. A
                // key matches on the text before its first =, trimmed and compared ignoring case.
                int key = lines.FindIndex(section + 1, end - section - 1,
                    l => l.Contains("=") && string.Equals(l.Substring(0, l.IndexOf('=')).Trim(), IniKey, StringComparison.OrdinalIgnoreCase));
                if (key < 0)
                {
                    // A new key goes right after the header, and an existing line is rewritten as
                    // IniKey=value, dropping its old spacing.
                    lines.Insert(section + 1, IniKey + "=" + value);
                }
                else
                {
                    lines[key] = IniKey + "=" + value;
                }
            }
            File.WriteAllLines(FilePath, lines);
        }

        private void InitializeComponent()
        {
            this.lblItemName = new Label();
            this.lstItems = new ListBox();
            this.txtItem = new TextBox();
            this.btnAdd = new Button();
            this.btnDelete = new Button();
            this.btnSave = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblItemName.Location = new Point(12, 9);
            this.lblItemName.Name = "lblItemName";
            this.lblItemName.Size = new Size(260, 20);
            this.lstItems.Location = new Point(12, 32);
            this.lstItems.Name = "lstItems";
            this.lstItems.Size = new Size(260, 160);
            this.txtItem.Location = new Point(12, 200);
            this.txtItem.Name = "txtItem";
            this.txtItem.Size = new Size(170, 20);
            this.btnAdd.Location = new Point(192, 198);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(80, 24);
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            this.btnDelete.Location = new Point(12, 232);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(80, 24);
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            this.btnSave.Location = new Point(102, 232);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(80, 24);
            this.btnSave.Text = "Save";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnCancel.Location = new Point(192, 232);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(80, 24);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.ClientSize = new Size(284, 268);
            this.Controls.Add(this.lblItemName);
            this.Controls.Add(this.lstItems);
            this.Controls.Add(this.txtItem);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormEditList";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.FormEditList_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
