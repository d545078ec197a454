using BRITETO.Printer;

namespace BRITETO.Printer
{
    /// <summary>
    /// 下载通知事件
    /// </summary>
    public delegate void DownloadNoticeEvent(DownloadNoticeEventArgs e);

    /// <summary>
    /// 下载通知类型
    /// </summary>
    public enum DownloadNoticeEventType
    {
        /// <summary>
        /// 统计文件包数量
        /// </summary>
        CountPackets = 0,
        /// <summary>
        /// 打开端口
        /// </summary>
        OpenPort = 1,
        /// <summary>
        /// 开始下载包次控制命令
        /// </summary>
        StartDownload = 2,
        /// <summary>
        /// 包次下载中
        /// </summary>
        Downloading = 3,
        /// <summary>
        /// 完成包次下载
        /// </summary>
        CompleteOnePacket = 4,
        /// <summary>
        /// 下载完成
        /// </summary>
        DownloadCompleteSuccessful = 5,
        /// <summary>
        /// 下载完成但出错
        /// </summary>
        DownloadCompleteFailed = 6,
        /// <summary>
        /// 停止下载
        /// </summary>
        StopDownload = 7,
        /// <summary>
        /// 关闭端口
        /// </summary>
        ClosePort = 8,
        /// <summary>
        /// 完成并重启
        /// </summary>
        DownloadCompleteSuccessfulAndRestart = 9,
        /// <summary>
        /// 错误通知
        /// </summary>
        Error = 10
    }
}
