/*
 * Connects to a printer over TCP and moves raw bytes. OpenPort connects to the address and port
 * held in the settings object and waits at most WriteTimeout milliseconds; writes go straight to
 * the socket. Reads poll for a bounded time and return whatever has arrived, giving 0 rather than
 * throwing when nothing comes. PortSettings hands out the one settings object, so it must be
 * filled before OpenPort is called. IsOpen follows the client's Connected flag, and ClosePort
 * drops the client so the next OpenPort makes a fresh connection.
 */
using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;

namespace BRITETO.EntLib.Ports.PortTypes
{
    /// <summary>
    /// 网络（TCP）端口
    /// </summary>
    public class NetPort : IPort
    {
        private readonly NetPortSettings settings = new NetPortSettings();
        private TcpClient client;

        public NetPort()
        {
            // Reads wait 200 ms by default, and WriteTimeout's 3000 ms bounds both the connect in
            // OpenPort and each socket send.
            ReadTimeout = 200;
            WriteTimeout = 3000;
            ReadBufferSize = 4096;
            WriteBufferSize = 4096;
        }

        public event DataReceivedEventHandler DataReceived;
        public event EventHandler Error;

        public IPortSettings PortSettings
        {
            get { return settings; }
        }

        public bool IsOpen
        {
            get { return client != null && client.Connected; }
        }

        public bool SupportBidi
        {
            get { return true; }
        }

        public bool ReceiveDataAsync { get; set; }
        public int ReadTimeout { get; set; }
        public int WriteTimeout { get; set; }
        public int WriteBufferSize { get; set; }
        public int ReadBufferSize { get; set; }

        public string PortType
        {
            get { return "NET"; }
        }

        /// <summary>
        /// 连接打印机；已连接时保持原连接
        /// </summary>
        public void OpenPort()
        {
            if (IsOpen)
            {
                return;
            }
            TcpClient tcp = new TcpClient();
            // BeginConnect with a wait handle gives the connect a timeout. When it expires, the
            // pending client is closed and the TimeoutException message is the "ip,port" string.
            IAsyncResult result = tcp.BeginConnect(settings.IPAddress, settings.Port, null, null);
            if (!result.AsyncWaitHandle.WaitOne(WriteTimeout))
            {
                tcp.Close();
                throw new TimeoutException(settings.GenConfigureString());
            }
            // EndConnect rethrows any connection failure, such as a refused connection, before the
            // client is kept.
            tcp.EndConnect(result);
            tcp.NoDelay = true;
            tcp.SendTimeout = WriteTimeout;
            client = tcp;
        }

        public void ClosePort()
        {
            if (client != null)
            {
                client.Close();
                client = null;
            }
        }

        public void WriteData(IntPtr buffer, int offset, int count, ref int written)
        {
            byte[] data = new byte[count];
            Marshal.Copy(IntPtr.Add(buffer, offset), data, 0, count);
            WriteData(data, 0, count);
            written = count;
        }

        public void WriteData(byte[] buffer, int offset, int count)
        {
            if (!IsOpen)
            {
                throw new InvalidOperationException("The port is not open.");
            }
            client.Client.Send(buffer, offset, count, SocketFlags.None);
        }

        /// <summary>
        /// Makes at most Retry+1 attempts. With Retry 2 and Sleep 100, a failing send is tried
        /// three times with 100 ms pauses between, and the third exception is rethrown.
        /// </summary>
        public void WriteData(byte[] buffer, int offset, int count, int Retry, int Sleep)
        {
            for (int i = 0; ; i++)
            {
                try
                {
                    WriteData(buffer, offset, count);
                    return;
                }
                catch (Exception)
                {
                    if (i >= Retry)
                    {
                        throw;
                    }
                    Thread.Sleep(Sleep);
                }
            }
        }

        /// <summary>
        /// 读取 ReadTimeout 内到达的数据，没有数据时返回 0
        /// </summary>
        public int ReadData(byte[] buffer, int offset, int count)
        {
            return Receive(buffer, offset, count, ReadTimeout);
        }

        /// <summary>
        /// 读取数据；retryRead 时一直读到 count 个字节或 ReadTimeout 到期
        /// </summary>
        public int ReadData(byte[] buffer, int offset, int count, bool retryRead)
        {
            if (!retryRead)
            {
                return ReadData(buffer, offset, count);
            }
            // One deadline covers the whole loop. If 100 of 300 bytes arrive after 50 ms of a 200
            // ms timeout, the next poll waits about 150 ms. The loop ends at count bytes, at an
            // empty poll, or at the deadline.
            DateTime deadline = DateTime.Now.AddMilliseconds(ReadTimeout);
            int n = 0;
            int read;
            do
            {
                int wait = (int)(deadline - DateTime.Now).TotalMilliseconds;
                read = wait < 0 ? 0 : Receive(buffer, offset + n, count - n, wait);
                n += read;
            }
            while (read > 0 && n < count);
            return n;
        }

        /// <summary>
        /// 等待至多 wait 毫秒，读取已到达的数据（最多 count 个字节），没有数据或连接已断开时返回 0
        /// </summary>
        private int Receive(byte[] buffer, int offset, int count, int wait)
        {
            if (!IsOpen || count <= 0 || !client.Client.Poll(wait * 1000, SelectMode.SelectRead))
            {
                return 0;
            }
            // Poll takes microseconds, hence wait * 1000. Reading at most Available bytes keeps
            // Receive from blocking for more. The floor of 1 lets a readable socket with nothing
            // available, as after the peer closes, return 0.
            return client.Client.Receive(buffer, offset, Math.Min(count, Math.Max(client.Available, 1)), SocketFlags.None);
        }
    }
}
