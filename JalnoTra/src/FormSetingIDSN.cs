/*
 * Reads, writes and prints a printer's identity settings (ID, serial number, printer name, factory
 * info, MAC address and a shipment-model value) for a printer object handed in through SetPrinter.
 * Each value is read or written only if its checkbox is ticked. Models whose name is in the IsGDS
 * list go through the PrinterGDS wrapper instead of raw device commands, and isTSC picks the TSC
 * command variants. The last printer name, factory info, SN length and shipment value are kept as
 * one comma-separated line in an app-data file and loaded back on every Read. SetPrinter has to
 * run before the form loads, because Load uses PrinterName and calls DoAction(Action.Read), which
 * uses printer.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using System.IO;



using BRITETO.PrinterSetting;

namespace JalnoTra
{
    public partial class FormSetingIDSN : Form
    {
        private bool isFactory=false;
        public bool IsFactory
        {
            get { return isFactory; }
            // Setting IsFactory also shows or hides the Write button, so writing is offered only
            // after a caller sets it to true; until then the button keeps the visibility given by
            // the designer resources.
            set 
            { 
                isFactory = value;
                btnWrite.Visible = value;
            }
        }

         
      
        private string factoryInfo = "";
        /// <summary>
        /// noEmpty and tooLong are message suffixes from MyResources, filled by readResources;
        /// checkOne appends them to the field label to build its error texts.
        /// </summary>
        private string noEmpty = "";
        private string tooLong = "";
        /// <summary>
        /// Set from printer.ModelName in SetPrinter. Most model-list checks search for PrinterName
        /// + "," inside comma-separated GlobalConst strings.
        /// </summary>
        private string PrinterName = "";
        /// <summary>
        /// Decided in FormSetingIDSN_Load and false before that; when true, Read and Write use
        /// P_GDS parameters instead of the ID/SN/name command set.
        /// </summary>
        private bool IsGDS = false;
        private BRITETO.Printer.PrinterGDS P_GDS;
        private BRITETO.Printer.BasePrinter printer;

        /// <summary>
        /// All three paths sit under the writeable app-data folder and are set in the constructor.
        /// </summary>
        private string SaveFilePath = "";
        private string ManufacturerFilePath = "";
        private string PrinterListFilePath = "";

        /// <summary>
        /// Public so the caller can choose the TSC command variants before reading, writing or
        /// printing.
        /// </summary>
        public bool isTSC = false;
       
        public FormSetingIDSN()
        {
            InitializeComponent();
            // Loads the message texts right after the controls exist, so checkOne has its suffixes
            // before any validation runs.
            readResources();


            #region 保存最后一次设置的信息
           SaveFilePath = BRITETO.ProvideBase.BaseLogger.GetWriteableAppDataPath() +"SaveInfomation.txt";
           ManufacturerFilePath = BRITETO.ProvideBase.BaseLogger.GetWriteableAppDataPath() + "Manufacturer.txt";
           PrinterListFilePath = BRITETO.ProvideBase.BaseLogger.GetWriteableAppDataPath() + "PrinterList.ini";
            // Creates an empty save file if none exists, so the File.ReadAllText call in Read
            // always has a file to read; an empty file then falls back to three empty fields.
            if (!File.Exists(SaveFilePath))
            {
               
                    FileStream fs1 = File.OpenWrite(SaveFilePath);
                    fs1.Close();
                    System.Threading.Thread.Sleep(100);
             

            }
            #endregion
           

       
}

        /// <summary>
        /// Stays -1 unless the model is in the BTMACAddress list, where it becomes 0; only 0 keeps
        /// the MAC controls visible and lets select-all tick the MAC checkbox.
        /// </summary>
        private int MACType = -1;
       
        /// <summary>
        /// Has to be called before the form is shown: it supplies printer, PrinterName and P_GDS,
        /// which Load and DoAction use.
        /// </summary>
        public void SetPrinter(BRITETO.Printer.BasePrinter prn)
        {
            printer = prn;
            PrinterName = printer.ModelName;
            P_GDS = new BRITETO.Printer.PrinterGDS(printer);

            if (BRITETO.Printer.GlobalConst.BTMACAddress.Contains(PrinterName + ","))
            {
                MACType = 0;
            }

            // For models without MAC support, hides every MAC control and unticks checkMACAddress,
            // so Read and Write skip the MAC step.
            if (MACType != 0)
            {
                lblMACAddress.Visible = false;
                txtMAC1.Visible = false;
                txtMAC2.Visible = false;
                txtMAC3.Visible = false;
                txtMAC4.Visible = false;
                txtMAC5.Visible = false;
                txtMAC6.Visible = false;
                checkMACAddress.Visible = false;
                checkMACAddress.Checked = false;
                label16.Visible = false;
                label17.Visible = false;
                label18.Visible = false;
                label19.Visible = false;
                label20.Visible = false;
            }
            // The Print button is hidden when the model name occurs anywhere in the MPT8 or PPTII
            // series strings; this test uses IndexOf without the trailing comma, so a name that is
            // only a substring of an entry also matches.
            btnPrintIDSN.Visible = (BRITETO.Printer.GlobalConst.MPT8_Serial.IndexOf(PrinterName) == -1)
                && (BRITETO.Printer.GlobalConst.PPTII_Serial.IndexOf(PrinterName) == -1);
          
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Dispose();
            Close();
        }

        /// <summary>
        /// ID is required when ticked; SN is required unless the model is in the PPTII_A_Series
        /// list. Both are capped at 32 characters after trimming. The &amp;&amp; stops at the first
        /// failure, so the user gets only one message at a time.
        /// </summary>
        private bool CheckValue()
        {

            return checkOne(checkPrintID, txtPrinterID, "ID", true, 32)
                && checkOne(checkPrintSN, txtPrinterSN, "SN",!BRITETO.Printer.GlobalConst.PPTII_A_Series.Contains(PrinterName + ","), 32);

        }

        /// <summary>
        /// Validates one field only if its checkbox is ticked. Example: chk ticked, function "SN",
        /// maxLength 32 and 40 trimmed characters gives the message "SN" + tooLong + "32！", focuses
        /// the box and returns false. An unticked box always returns true.
        /// </summary>
        private bool checkOne(CheckBox chk,TextBox txt, string function, bool checkNull, int maxLength)
        {

            string NoEmptyErr="{0}"+noEmpty;
            string LenErr="{0}"+tooLong + "{1}！";
            if (chk.Checked) //只有选中才检查
            {
                if (checkNull && String.IsNullOrEmpty(txt.Text.Trim()))
                {
                    MessageBox.Show(string.Format(NoEmptyErr, function));
                    txt.Focus();
                    return false;
                }
                if ((maxLength > 0) && txt.Text.Trim().Length > maxLength)
                {
                    MessageBox.Show(string.Format(LenErr, function, maxLength));
                    txt.Focus();
                    return false;
                }

            }
            return true;
        }


        /// <summary>
        /// Shared click handler for Read, Write and Print. Only Read shows a wait cursor, and only
        /// Write runs CheckValue first.
        /// </summary>
        private void DO(object sender, EventArgs e)
        {
            if (sender == btnRead)
            {
                this.Cursor = Cursors.WaitCursor;
                DoAction(Action.Read);
                this.Cursor = Cursors.Default;
                return;
            }
            if (sender == btnWrite)
            {
                if (CheckValue())
                    DoAction(Action.Write);        
                return;
            }
            if (sender == btnPrintIDSN)
            {
                DoAction(Action.Print);
                return;
            }
        }
        public enum Action { Read,Write,Print}
        /// <summary>
        /// Opens the port only if it is not already open, then handles the action. Every path
        /// returns an empty string.
        /// </summary>
        public string DoAction(Action action)
        {
            bool wasOpen = printer.IsPortOpen;
            if (!wasOpen)
                printer.OpenPort();
         
            switch (action)
            {
                case Action.Read:
                    // The save file holds name,factory,SNlength,shipment. Example: "M1,F1,10,P2"
                    // splits into values[0]="M1" through values[3]="P2". Content with no comma,
                    // including an empty file, is replaced by ",," which yields three empty
                    // strings, so values[0] and values[1] always exist.
                    string vals = File.ReadAllText(SaveFilePath);
                    string[] values = ((vals.Trim().IndexOf(',') >= 0) ? vals : ",,").Split(',');

                    // GDS models never read the ID; Load also disables and unticks the ID controls
                    // for them.
                    if (!IsGDS)
                    {
                        if (checkPrintID.Checked)
                        {
                            txtPrinterID.Text = printer.GetPrinterAnyInfo(isTSC
                                ? BRITETO.Printer.Command.GET_ID_TSC
                                : BRITETO.Printer.Command.GET_DEVICE_ID);
                        }
                       
                    }
                    if (checkPrintSN.Checked)
                    {
                        if (IsGDS)
                        {
                            txtPrinterSN.Text = P_GDS.GetVal(BRITETO.Printer.PrinterGDS.PARA_serial_no);
                        }
                        else
                            txtPrinterSN.Text = printer.GetPrinterAnyInfo(isTSC
                                ? BRITETO.Printer.Command.GET_SN_TSC
                                : BRITETO.Printer.Command.GET_SN);
                    }

                    //2013-04 增加顯示SN最大長度
                    if (values.Length > 2)
                    {
                        txtSNL.Text = values[2];
                    }

                    // With rdoFIF ticked, the factory value comes from the save file; otherwise it
                    // is read from P_GDS or by device command.
                    if (checkFactoryInfo.Checked)
                    {
                        if (rdoFIF.Checked)
                        {
                            cmbFactoryInfo.Text = values[1];
                        }
                        else if (IsGDS)
                        {
                            cmbFactoryInfo.Text = P_GDS.GetVal(BRITETO.Printer.PrinterGDS.PARA_company);
                        }
                        else
                            cmbFactoryInfo.Text = printer.GetPrinterAnyInfo(isTSC
                                ? BRITETO.Printer.Command.GET_FACTORY_INFO_TSC
                                : BRITETO.Printer.Command.GET_FACTORY_INFO);
                    }

                    System.Threading.Thread.Sleep(100);

                    // Factory info is set before the printer name on purpose. Selecting a factory
                    // fires cmbFactoryInfo_SelectedIndexChanged, which rebuilds the printer-name
                    // list, and the name is then matched against that new list.
                    if (checkPrinterName.Checked)
                    {
                        if (rdoPNF.Checked)
                        {
                            cmbPrinterName.Text = values[0];
                        }
                        else if (IsGDS)
                        {
                            cmbPrinterName.Text = P_GDS.GetVal(BRITETO.Printer.PrinterGDS.PARA_model);
                        }
                        else
                            cmbPrinterName.Text = printer.GetPrinterAnyInfo(isTSC
                                ? BRITETO.Printer.Command.GET_PRINTER_NAME_TSC
                                : BRITETO.Printer.Command.GET_PRINTER_NAME);
                    }
                    if (checkMACAddress.Checked)
                    {
                        string mac = printer.GetPrinterAnyInfo(BRITETO.Printer.Command.GET_MAC).Trim();
                        // Splits the reply into six two-character boxes. Example: "001122AABBCC"
                        // gives "00", "11", "22", "AA", "BB", "CC". A reply shorter than 12
                        // characters leaves the boxes unchanged; characters after the twelfth are
                        // ignored.
                        if (mac.Length>=12)
                        {
                            txtMAC1.Text = mac.Substring(0,2);
                            txtMAC2.Text = mac.Substring(2,2);
                            txtMAC3.Text = mac.Substring(4,2);
                            txtMAC4.Text = mac.Substring(6,2);
                            txtMAC5.Text = mac.Substring(8,2);
                            txtMAC6.Text = mac.Substring(10,2);
                        }
                       
                    }
                    //2013-04 読取出货机型
                    if (values.Length > 3)
                    {
                        cmbHTPN.Text = values[3];
                    }
                   
                    return "";
                case Action.Write:
                    try
                    {
                        //2013-04 写SN時檢查長度
                        if (checkPrintSN.Checked && txtPrinterSN.Text.Trim().Length>0 &&txtSNL.Text.Trim().Length>0
                            && txtPrinterSN.Text.Trim().Length != int.Parse(txtSNL.Text.Trim()))
                        {
                            MessageBox.Show(MyResources.SNLengthErr);
                            return "";
                        }

                        // The GDS path writes only SN, model and company; ID and MAC are not
                        // written for these models.
                        if (IsGDS)
                        {
                            if (checkPrintSN.Checked)
                            {
                                P_GDS.SetVal(BRITETO.Printer.PrinterGDS.PARA_serial_no, txtPrinterSN.Text,false);
                            }
                            if (checkPrinterName.Checked)
                            {
                                P_GDS.SetVal(BRITETO.Printer.PrinterGDS.PARA_model, cmbPrinterName.Text,false);
                                
                            }
                            if (checkFactoryInfo.Checked)
                            {
                                P_GDS.SetVal(BRITETO.Printer.PrinterGDS.PARA_company, cmbFactoryInfo.Text,  false );
                            }
                        }
                        else
                        {
                            // The TSC path writes ID, SN, name and factory info but not the MAC.
                            if (isTSC)
                            {
                                if (checkPrintID.Checked)
                                {
                                    printer.SetDeviceAnyInfoTSC(txtPrinterID.Text.Trim(),
                                    BRITETO.Printer.Command.SET_ID_TSC,
                                    9);
                                }
                                 
                                if (checkPrintSN.Checked)
                                {
                                    printer.SetDeviceAnyInfoTSC(txtPrinterSN.Text.Trim(),
                                        BRITETO.Printer.Command.SET_SN_TSC,
                                        9);
                                }
                                if (checkPrinterName.Checked)
                                {
                                    printer.SetDeviceAnyInfoTSC(cmbPrinterName.Text.Trim(),
                                        BRITETO.Printer.Command.SET_PRINTER_NAME_TSC,
                                        14);
                                }
                                if (checkFactoryInfo.Checked)
                                {
                                    printer.SetDeviceAnyInfoTSC(cmbFactoryInfo.Text.Trim(),
                                        BRITETO.Printer.Command.SET_FACTORY_INFO_TSC,
                                        14);
                                }
                               
                            }
                            else
                            {
                                if (checkPrintID.Checked)
                                {
                                    printer.SetDeviceAnyInfo(txtPrinterID.Text.Trim(), BRITETO.Printer.Command.SET_ID);
                                }
                                if (checkPrintSN.Checked)
                                {
                                    printer.SetDeviceAnyInfo(txtPrinterSN.Text.Trim(),
                                        BRITETO.Printer.Command.SET_SN);
                                }
                                if (checkPrinterName.Checked)
                                {
                                    printer.SetDeviceAnyInfo(cmbPrinterName.Text.Trim(),
                                        BRITETO.Printer.Command.SET_PRINTER_NAME);
                                }
                                if (checkFactoryInfo.Checked)
                                {
                                    printer.SetDeviceAnyInfo(cmbFactoryInfo.Text.Trim(),
                                        BRITETO.Printer.Command.SET_FACTORY_INFO);
                                }
                                if (checkMACAddress.Checked)
                                {
                                    // Joins the six boxes with no separators, e.g.
                                    // "00"+"11"+"22"+"AA"+"BB"+"CC" = "001122AABBCC", the same
                                    // 12-character form that Read splits apart.
                                    string mac = txtMAC1.Text + txtMAC2.Text + txtMAC3.Text + txtMAC4.Text + txtMAC5.Text + txtMAC6.Text;
                                    printer.SetDeviceAnyInfo(mac, BRITETO.Printer.Command.SET_MAC);
                                }
                            }
                        }
          
                        //2013-04 出货机型
                        if (chkHTPN.Checked)
                        {
                            // The shipment model is written through P_GDS for every model, not
                            // only GDS ones; P_GDS exists for any printer passed to SetPrinter.
                            P_GDS.SetVal(BRITETO.Printer.PrinterGDS.PARA_printer, cmbHTPN.Text);
                        }
                        // Clears and focuses the SN box so the next serial number can be typed
                        // straight away.
                        txtPrinterSN.Text = "";
                        txtPrinterSN.Focus();

                       

                        // Saves the fields in the same order that Read indexes them (0 name, 1
                        // factory, 2 SN length, 3 shipment); this runs only if every device call
                        // above succeeded.
                        File.WriteAllText(SaveFilePath, cmbPrinterName.Text.Trim() + "," +
                            cmbFactoryInfo.Text.Trim() +","+txtSNL.Text.Trim()+","+cmbHTPN.Text.Trim()       );

                        MessageBox.Show("Command is Send.");
                    }
                    catch (Exception ex)
                    {
                        // Any exception from the device calls, the SN-length parse or the file
                        // write shows WriteError plus the message. Values already sent before the
                        // failure stay written.
                        MessageBox.Show(MyResources.WriteError + ex.Message);
                    }
                    return "";
                case Action.Print:
                    // Print sends only the print commands for the ticked ID and SN; it does no
                    // validation and does not touch the save file.
                    if (checkPrintID.Checked)
                    {
                        printer.PrintDeviceInfo(isTSC
                            ? BRITETO.Printer.Command.PRINT_ID_TSC
                            : BRITETO.Printer.Command.PRINT_ID);
                    }
                    if (checkPrintSN.Checked)
                    {
                        printer.PrintDeviceInfo(isTSC
                          ? BRITETO.Printer.Command.PRINT_SN_TSC
                          : BRITETO.Printer.Command.PRINT_SN);

                    }

                    return "";
                default:
                    break;
            }
            return "";
        }



        /// <summary>
        /// Shared handler for select-all, select-none, clear and close, matched by sender identity.
        /// </summary>
        private void btnDo(object sender, EventArgs e)
        {
            if (sender ==btnSelectAll)
            {
                checkIsBoxChecked(true);
                return;
            }
            if (sender == btnIsnotChecked)
            {
                checkIsBoxChecked(false);
                return;
            }
            if (sender == btnClear)
            {
                clearTextBox();
                return;
            }
            if (sender == btnClose)
            {
                this.Close();
                return;
            }
        }

        /// <summary>
        /// 全选与全不选
        /// </summary>
        /// <param name="check">true:全选 false:全不选</param>
        public void checkIsBoxChecked(bool check)
        {
            // Ticking or unticking checkPrinterName and checkFactoryInfo fires their
            // CheckedChanged handlers, which enable or disable the matching radio buttons as well.
            checkPrinterName.Checked = check;

            checkPrintID.Checked = check;
            checkPrintSN.Checked = check;
            checkFactoryInfo.Checked = check;
            chkHTPN.Checked = check;
            // Only models with MACType 0 get the MAC checkbox changed, so a hidden MAC box is
            // never ticked by select-all.
            if (MACType == 0)
            {
                checkMACAddress.Checked = check;
            }
        }

        /// <summary>
        /// 清空文本框内容
        /// </summary>
        public void clearTextBox()
        {
            // Leaves txtSNL, cmbHTPN and the save file untouched, so the next Read restores the
            // saved name and factory values when their file radio buttons are ticked.
            cmbFactoryInfo.Text = "";
            txtPrinterID.Text = "";
            cmbPrinterName.Text = "";
            txtPrinterSN.Text = "";
            txtMAC1.Text = "";
            txtMAC2.Text = "";
            txtMAC3.Text = "";
            txtMAC4.Text = "";
            txtMAC5.Text = "";
            txtMAC6.Text = "";

        }

        public void readResources()
        {
            factoryInfo = MyResources.factoryInfo;
            noEmpty = MyResources.noEmpty;
            tooLong = MyResources.tooLong;
        }

        private void CheckMAC(object sender, KeyPressEventArgs e)
        {
            // Allows '0'-'9' (48-57), 'A'-'F' (65-70) and backspace (8). The first test rejects
            // everything outside 48-70; the second rejects 58-64, the characters between '9' and
            // 'A'. Lowercase hex letters are rejected.
            if ((e.KeyChar < 48 || e.KeyChar > 70) && e.KeyChar != 8)
                e.Handled = true;
            if (e.KeyChar > 57 && e.KeyChar < 65)
                e.Handled = true;
        }





        /// <summary>
        /// 检测输入的必须是数字
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckImportNumber(object sender, KeyPressEventArgs e)
        {
            // Allows only the digit codes 48-57 and backspace (8), so typed input stays parseable
            // by int.Parse in Write.
            if (e.KeyChar<48||e.KeyChar>57)
            {
                if (e.KeyChar != 8)
                {
                    e.Handled = true;
                }
            }
        }

        #region 设备名称 单选变化时触发

        /// <summary>
        /// 设备名称 单选变化时触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkPrinterName_CheckedChanged(object sender, EventArgs e)
        {
            // The name radio buttons are usable only while the name is selected for reading or
            // writing.
            rdoPNP.Enabled = checkPrinterName.Checked;
            rdoPNF.Enabled = checkPrinterName.Checked;
        }

        /// <summary>
        /// 厂商信息 单选变化时触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkFactoryInfo_CheckedChanged(object sender, EventArgs e)
        {
            rdoFIP.Enabled = checkFactoryInfo.Checked;
            rdoFIF.Enabled = checkFactoryInfo.Checked;
        }
        #endregion

        /// <summary>
        /// Enables controls by model, fills the factory list and then reads at once. isOK is false
        /// for models in the c3 list, which disables and unticks ID, name and factory and disables
        /// select-all and select-none. GDS models also lose the ID controls, and only GDS models
        /// get an enabled Clear button.
        /// </summary>
        private void FormSetingIDSN_Load(object sender, EventArgs e)
        {

            //2013-5-5 修改参数的部分需求
            bool isOK = !BRITETO.Printer.GlobalConst.c3.Contains(PrinterName + ",");
            txtPrinterID.Enabled = isOK;
            checkPrintID.Enabled = isOK;
            checkPrintID.Checked = isOK;

            checkPrinterName.Enabled = isOK;
            checkPrinterName.Checked = isOK;

            checkFactoryInfo.Enabled = isOK;
            checkFactoryInfo.Checked = isOK;


            btnSelectAll.Enabled = isOK;
            btnIsnotChecked.Enabled = isOK;

            IsGDS = BRITETO.Printer.GlobalConst.IsGDS.IndexOf(PrinterName + ",") != -1;
            txtPrinterID.Enabled = isOK && !IsGDS;
            checkPrintID.Enabled = isOK && !IsGDS;
            checkPrintID.Checked = isOK && !IsGDS;
            btnClear.Enabled = IsGDS;
            // Models in the LockPrinterName list get the whole printer-name group disabled and
            // unticked, so neither Read nor Write touches the name.
            if (BRITETO.Printer.GlobalConst.LockPrinterName.Contains(PrinterName + ","))
            {
                checkPrinterName.Checked = false;
                checkPrinterName.Enabled = false;
                groupBox1.Enabled = false;

            }

            // The factory list is loaded before the read, so a saved factory value can select a
            // matching item and trigger the printer-name list refresh.
            BRITETO.Printer.PublicFunction.ReadTextToCtlByLine(ManufacturerFilePath, cmbFactoryInfo);
            DoAction(Action.Read);

        }

        /// <summary>
        /// Edits the "PL" list stored in the PrinterList.ini section named after the current
        /// factory. After a save, the printer-name choices are reloaded from that same section.
        /// </summary>
        private void btnEditPN_Click(object sender, EventArgs e)
        {
            FormEditList formEditList = new FormEditList();
            formEditList.ItemName = MyResources.PN;//"机型代码";
            formEditList.FilePath = PrinterListFilePath;
            formEditList.IniSection = cmbFactoryInfo.Text;
            formEditList.IniKey = "PL";
            
            formEditList.ShowDialog();
            if (formEditList.IsSaved)
            {
                BRITETO.Printer.PublicFunction.ReadTextToCtlByLine(PrinterListFilePath, cmbFactoryInfo.Text, "PL", cmbPrinterName);   
            }
        }

        private void cmbFactoryInfo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reads the comma-separated "PL" value from the section named by the selected factory;
            // an empty default makes a missing key give an empty list.
            string modelCodes = BRITETO.Printer.PublicFunction.ReadIniData(cmbFactoryInfo.Text, "PL", "", PrinterListFilePath);
            
            cmbPrinterName.Items.Clear();
            // The list is cleared first, so an empty entry leaves no names. Example: "A1,B2" adds
            // the two items "A1" and "B2".
            if (modelCodes.Trim() != "")
            {
                string[] strArr = modelCodes.Split(',');
                for (int i = 0; i < strArr.Length; i++)
                {
                    cmbPrinterName.Items.Add(strArr[i]);
                }
               
            }
        }

        /// <summary>
        /// Edits the manufacturer list file and, after a save, reloads the factory choices from it.
        /// </summary>
        private void btnEditFN_Click(object sender, EventArgs e)
        {
            FormEditList formEditList = new BRITETO.PrinterSetting.FormEditList();
            formEditList.ItemName = JalnoTra.MyResources.MN;
            formEditList.FilePath = ManufacturerFilePath;
            formEditList.ShowDialog();
            if (formEditList.IsSaved)
            {
                BRITETO.Printer.PublicFunction.ReadTextToCtlByLine(ManufacturerFilePath, cmbFactoryInfo);
            }
        }

        private void chkSNL_CheckedChanged(object sender, EventArgs e)
        {
            // Only enables the length box; the length check in Write reads txtSNL's text whether
            // or not this box is ticked.
            txtSNL.Enabled = chkSNL.Checked;
        }

        private void btnCD_Click(object sender, EventArgs e)
        {
            // Sends "0" to the mileage-reset and cutter-count-reset parameters through P_GDS, one
            // after the other.
            P_GDS.SetVal(BRITETO.Printer.PrinterGDS.PARA_mileage_reset, "0");
            P_GDS.SetVal(BRITETO.Printer.PrinterGDS.PARA_cutter_cnt_reset, "0");
        }
    }
}
