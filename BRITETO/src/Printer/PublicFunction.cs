using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
            ctl.Items.AddRange(ReadLineItems(filePath));
        }

        /// <summary>
        /// 把INI文件中某节某键的值（逗号分隔）读入下拉框
        /// </summary>
        public static void ReadTextToCtlByLine(string iniFilePath, string section, string key, ComboBox ctl)
        {
            ctl.Items.Clear();
            ctl.Items.AddRange(ReadIniItems(iniFilePath, section, key));
        }

        /// <summary>
        /// 文本文件的各行（去掉空白和空行），文件不存在时为空
        /// </summary>
        internal static string[] ReadLineItems(string filePath)
        {
            return Items(File.Exists(filePath) ? File.ReadAllLines(filePath) : new string[0]);
        }

        /// <summary>
        /// INI文件中某节某键的值按逗号分开的各项（去掉空白和空项）
        /// </summary>
        internal static string[] ReadIniItems(string iniFilePath, string section, string key)
        {
            return Items(ReadIniData(section, key, "", iniFilePath).Split(','));
        }

        private static string[] Items(IEnumerable<string> values)
        {
            return values.Select(v => v.Trim()).Where(v => v != "").ToArray();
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
