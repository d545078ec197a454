namespace BRITETO.Printer
{
    /// <summary>
    /// 下载类型，用来区分下载的是字模还是图形
    /// </summary>
    public enum DownloadType
    {
        /// <summary>
        /// 字模下载
        /// </summary>
        Fonts,
        /// <summary>
        /// 图形下载
        /// </summary>
        Images
    }
}
