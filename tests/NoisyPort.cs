/*
 * Wraps a NetPort so that a test can make chosen writes arrive damaged. WriteData copies the
 * caller's bytes and asks the spoil predicate about the copy. When the predicate says so, it flips
 * every bit of the last byte before passing the copy on. Every other member forwards straight to
 * the wrapped port, so reads, opening, timeouts and events behave as on the plain NetPort.
 */
using System;
using BRITETO.EntLib.Ports;
using BRITETO.EntLib.Ports.PortTypes;

namespace Tests
{
    /// <summary>A NetPort on a noisy line: each write that spoil picks arrives with its last byte changed.</summary>
    public sealed class NoisyPort : IPort
    {
        private readonly NetPort port;
        private readonly Func<byte[], bool> spoil;

        public NoisyPort(NetPort port, Func<byte[], bool> spoil)
        {
            this.port = port;
            this.spoil = spoil;
        }

        public void WriteData(byte[] buffer, int offset, int count)
        {
            // Working on a copy leaves the caller's buffer untouched, so a resend of the same
            // buffer is judged on the clean bytes and spoiled afresh.
            byte[] data = new byte[count];
            Array.Copy(buffer, offset, data, 0, count);
            if (spoil(data))
            {
                // XOR with 0xFF always changes the byte, for example 0x3C becomes 0xC3, so the
                // last byte never matches what was sent.
                data[count - 1] ^= 0xFF;
            }
            port.WriteData(data, 0, count);
        }

        /// <summary>
        /// This overload ignores Retry and Sleep and takes the spoiling path, while the IntPtr
        /// overload below is forwarded unspoiled.
        /// </summary>
        public void WriteData(byte[] buffer, int offset, int count, int Retry, int Sleep) { WriteData(buffer, offset, count); }
        public void WriteData(IntPtr buffer, int offset, int count, ref int written) { port.WriteData(buffer, offset, count, ref written); }
        public void OpenPort() { port.OpenPort(); }
        public void ClosePort() { port.ClosePort(); }
        public int ReadData(byte[] buffer, int offset, int count) { return port.ReadData(buffer, offset, count); }
        public int ReadData(byte[] buffer, int offset, int count, bool retryRead) { return port.ReadData(buffer, offset, count, retryRead); }
        public IPortSettings PortSettings { get { return port.PortSettings; } }
        public bool IsOpen { get { return port.IsOpen; } }
        public bool SupportBidi { get { return port.SupportBidi; } }
        public bool ReceiveDataAsync { get { return port.ReceiveDataAsync; } set { port.ReceiveDataAsync = value; } }
        public int ReadTimeout { get { return port.ReadTimeout; } set { port.ReadTimeout = value; } }
        public int WriteTimeout { get { return port.WriteTimeout; } set { port.WriteTimeout = value; } }
        public int WriteBufferSize { get { return port.WriteBufferSize; } set { port.WriteBufferSize = value; } }
        public int ReadBufferSize { get { return port.ReadBufferSize; } set { port.ReadBufferSize = value; } }
        public string PortType { get { return port.PortType; } }
        public event DataReceivedEventHandler DataReceived { add { port.DataReceived += value; } remove { port.DataReceived -= value; } }
        public event EventHandler Error { add { port.Error += value; } remove { port.Error -= value; } }
    }
}
