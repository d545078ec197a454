/*
 * Event arguments that carry the bytes a port received, in Data.
 */
using System;

namespace BRITETO.EntLib.Ports
{
    /// <summary>
    /// 端口收到数据事件参数
    /// </summary>
    public class DataReceivedEventArgs : EventArgs
    {
        public byte[] Data;
    }
}
