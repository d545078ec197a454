using System;

namespace BRITETO.EntLib.Ports
{
    /// <summary>
    /// 端口接口定义。
    /// </summary>
    public interface IPort
    {
        void OpenPort();
        void ClosePort();
        /// <summary>
        /// 发送数据到端口（unsafe模式）
        /// </summary>
        /// <param name="buffer">数据</param>
        /// <param name="offset">写入偏移</param>
        /// <param name="count">写入长度</param>
        /// <param name="written">写入数</param>
        void WriteData(IntPtr buffer, int offset, int count, ref int written);
        /// <summary>
        /// 发送数据到端口
        /// </summary>
        /// <param name="buffer">数据</param>
        /// <param name="offset">写入偏移</param>
        /// <param name="count">写入长度</param>
        void WriteData(byte[] buffer, int offset, int count);
        /// <summary>
        /// 发送数据到端口
        /// </summary>
        /// <param name="buffer">数据</param>
        /// <param name="offset">写入偏移</param>
        /// <param name="count">写入长度</param>
        /// <param name="Retry">重试次数</param>
        /// <param name="Sleep">重试中断</param>
        void WriteData(byte[] buffer, int offset, int count, int Retry, int Sleep);
        /// <summary>
        /// 非阻塞读端口
        /// </summary>
        /// <param name="buffer">数据</param>
        /// <param name="offset">偏移开始读</param>
        /// <param name="count">读取数据写入长度</param>
        /// <returns>读取长度</returns>
        int ReadData(byte[] buffer, int offset, int count);
        /// <summary>
        /// 阻塞读端口
        /// </summary>
        /// <param name="buffer">缓存</param>
        /// <param name="offset">偏移</param>
        /// <param name="count">读取长度</param>
        /// <param name="retryRead">是否重试</param>
        /// <returns>读取实际长度</returns>
        int ReadData(byte[] buffer, int offset, int count, bool retryRead);
        /// <summary>
        /// Read-only, so settings are changed through the IPortSettings methods rather than by
        /// replacing the object.
        /// </summary>
        IPortSettings PortSettings { get; }
        bool IsOpen { get; }
        /// <summary>
        /// Read-only capability flag; this interface offers no way to set it.
        /// </summary>
        bool SupportBidi { get; }
        bool ReceiveDataAsync { get; set; }
        int ReadTimeout { get; set; }
        int WriteTimeout { get; set; }
        int WriteBufferSize { get; set; }
        int ReadBufferSize { get; set; }
        /// <summary>
        /// Handlers receive no sender, so a handler shared by several ports cannot tell them apart
        /// from this argument alone.
        /// </summary>
        event DataReceivedEventHandler DataReceived;
        /// <summary>
        /// Unlike DataReceived, this uses the standard EventHandler with sender and EventArgs.
        /// </summary>
        event EventHandler Error;

        /// <summary>
        /// 获取端口类型
        /// </summary>
        string PortType { get; }
    }
}
