/*
 * Static helpers that connect WinForms controls to the printer layer. The model list comes from
 * Standard.SupportPrinterList, so it follows whatever Standard.company holds at the time of the
 * call. A chosen model name becomes a Standard instance, and a printer's stored images are shown
 * as two-character labels.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BRITETO.Printer;

namespace BRITETO.Printer
{
    public static class PrinterUtility
    {
        /// <summary>
        /// 获取当前原作支持的打印机型号列表
        /// </summary>
        /// <returns>当前原作支持的打印机型号列表</returns>
        public static string[] GetSupportPrinterList()
        {
            return Standard.SupportPrinterList;
        }

        /// <summary>
        /// 根据检测到的打印机型号创建该打印机对象
        /// </summary>
        /// <param name="printerModel">打印机型号</param>
        /// <returns>匹配的打印机对象</returns>
        public static BasePrinter CreatePrinterObject(string printerModel)
        {
            // Every model name yields a Standard; the name is passed on without being checked
            // against the supported list.
            return new Standard(printerModel);
        }

        /// <summary>
        /// 设定指定控件中的显示的支持打印机型号名称列表
        /// </summary>
        /// <param name="obj">被设定的显示支持打印机型号的控件对象</param>
        public static void SetPrinterList(ComboBox obj) 
        {
            obj.Items.Clear();
            string[] lists = GetSupportPrinterList();
            foreach (string s in lists)
            {
                obj.Items.Add(s);
            }
        }

        /// <summary>
        /// 显示下载用图形字体
        /// </summary>
        /// <param name="obj">显示用对象</param>
        /// <param name="printer">打印机控制类实例</param>
        public static void SetImageList(ListBox obj,BasePrinter printer)
        {
            obj.Items.Clear();
            List<Byte[]> images = printer.GetImageList();
            foreach (Byte[] image in images)
            {
                // The empty string forces string concatenation; without it the two chars would add
                // as integers, so bytes 0x41 and 0x42 would give 131 instead of "AB". Each image
                // array must hold at least two bytes.
                obj.Items.Add((Char)image[0] + "" + (Char)image[1]);
            }
        }
    }
}
