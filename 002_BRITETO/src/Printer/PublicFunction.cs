using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace BRITETO.Printer
{
    /// <summary>
    /// 公共函数
    /// </summary>
    public static class PublicFunction
    {
        /// <summary>
        /// 延时（毫秒）
        /// </summary>
        public static void delay(int milliseconds)
        {
            Thread.Sleep(milliseconds);
        }

        /// <summary>
        /// 把文本文件的每一行读入下拉框（文件不存在则下拉框为空）
        /// </summary>
        public static void ReadTextToCtlByLine(string filePath, ComboBox ctl)
        {
            ctl.Items.Clear();
            if (!File.Exists(filePath))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(filePath))
            {
                if (line.Trim() != "")
                {
                    ctl.Items.Add(line.Trim());
                }
            }
        }

        /// <summary>
        /// 把INI文件中某节某键的值（逗号分隔）读入下拉框
        /// </summary>
        public static void ReadTextToCtlByLine(string iniFilePath, string section, string key, ComboBox ctl)
        {
            ctl.Items.Clear();
            foreach (string item in ReadIniData(section, key, "", iniFilePath).Split(','))
            {
                if (item.Trim() != "")
                {
                    ctl.Items.Add(item.Trim());
                }
            }
        }

        /// <summary>
        /// 读取INI文件中某节某键的值，没有时返回 noText
        /// </summary>
        public static string ReadIniData(string section, string key, string noText, string iniFilePath)
        {
            if (!File.Exists(iniFilePath))
            {
                return noText;
            }
            string current = null;
            foreach (string raw in File.ReadAllLines(iniFilePath))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    current = line.Substring(1, line.Length - 2).Trim();
                }
                else if (string.Equals(current, section, StringComparison.OrdinalIgnoreCase) && line.Contains("="))
                {
                    int n = line.IndexOf('=');
                    if (string.Equals(line.Substring(0, n).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    {
                        return line.Substring(n + 1).Trim();
                    }
                }
            }
            return noText;
        }
    }
}
