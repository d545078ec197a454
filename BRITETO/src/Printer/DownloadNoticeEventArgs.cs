/*
 * Carries one download notice to event handlers: the event type, any error text or exception, and
 * progress counts in bytes and packages for the whole batch and for the current file.
 */
using System;

namespace BRITETO.Printer
{
    /// <summary>
    /// 下载通知事件参数
    /// </summary>
    public class DownloadNoticeEventArgs : EventArgs
    {
        public DownloadNoticeEventType EventType;
        public string ErrorMessage;
        public Exception OccuredException;
        public int FileCount;
        public long TotalFileSize;
        public int TotalPackageCount;
        public long TotalDownloadedSize;
        public int TotalDownloadedPackageCount;
        public string CurrentFileName;
        public int CurrentFileItemNo;
        public long CurrentFileSize;
        public int CurrentFilePackageCount;
        public int CurrentFilePackageNo;
        public long CurrentDownloadSize;
    }
}
