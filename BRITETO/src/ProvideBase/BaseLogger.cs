/*
 * Gives a subfolder of the user's roaming application data folder. The folder is created if
 * absent, and the path ends in a separator so a file name can be appended directly.
 */
using System;
using System.IO;

namespace BRITETO.ProvideBase
{
    public static class BaseLogger
    {
        /// <summary>
        /// 获取可写的应用数据目录（以路径分隔符结尾，不存在则创建）
        /// </summary>
        public static string GetWriteableAppDataPath()
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BRITETO");
            Directory.CreateDirectory(path);
            return path + Path.DirectorySeparatorChar;
        }
    }
}
