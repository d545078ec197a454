/*
 * Starts one printer dialog from the command line. It builds the printer object for a model, gives
 * it a network port set from the second argument, and runs the form named by the third. A wrong
 * argument count or an unknown form name prints the usage text and exits with 2; otherwise the
 * exit code is 0 once the form closes.
 */
using System;
using System.Windows.Forms;
using BRITETO.EntLib.Ports.PortTypes;
using BRITETO.Printer;

namespace JalnoTra
{
    public static class Program
    {
        /// <summary>
        /// JalnoTra.exe &lt;model&gt; &lt;ip,port&gt; &lt;dialog&gt;
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            // CreateDialog builds the printer and port before it checks the dialog name.
            Form form = args.Length == 3 ? CreateDialog(args[0], args[1], args[2]) : null;
            if (form == null)
            {
                Console.Error.WriteLine("usage: JalnoTra.exe <model> <ip,port> <FormPrintTextTest|FormSetingIDSN|frmSavingPrintSetting|FormSetManufactureDate>");
                return 2;
            }
            Application.EnableVisualStyles();
            Application.Run(form);
            return 0;
        }

        /// <summary>
        /// 创建打印机对象及其端口，打开类名为 dialog 的对话框；未知的对话框返回 null
        /// </summary>
        public static Form CreateDialog(string model, string ipPort, string dialog)
        {
            BasePrinter printer = PrinterUtility.CreatePrinterObject(model);
            NetPort port = new NetPort();
            port.PortSettings.SetByConfigureString(ipPort);
            printer.CurrentPort = port;
            // Dialog names must match exactly, including case.
            switch (dialog)
            {
                case "FormPrintTextTest":
                    FormPrintTextTest formPrintText = new FormPrintTextTest();
                    formPrintText.SetPrinter(printer);
                    return formPrintText;
                case "FormSetingIDSN":
                    FormSetingIDSN formIDSN = new FormSetingIDSN();
                    // isTSC is set before SetPrinter and is true only when TSC_Protocol is 1.
                    formIDSN.isTSC = printer.TSC_Protocol == 1;
                    formIDSN.SetPrinter(printer);
                    return formIDSN;
                case "frmSavingPrintSetting":
                    frmSavingPrintSetting formSaving = new frmSavingPrintSetting();
                    formSaving.SetPrinter(printer);
                    return formSaving;
                case "FormSetManufactureDate":
                    FormSetManufactureDate formDate = new FormSetManufactureDate();
                    formDate.SetPrinter(printer);
                    return formDate;
                default:
                    return null;
            }
        }
    }
}
