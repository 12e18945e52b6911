using System;
using System.Diagnostics;
using System.IO.Ports;
using System.Linq;

namespace Belrador.IMS.Protocols
{
    /// <summary>
    /// The serial link to one IMS drive, "COMn" at 9600 8N1. Port 0, or a port that is not there,
    /// opens nothing: every read then gives nothing and every write is dropped.
    /// </summary>
    public class MForce
    {
        /// <summary>
        /// The drive counts as communicating while its last reply is younger than this.
        /// </summary>
        private static readonly TimeSpan COMMUNICATION_TIMEOUT = TimeSpan.FromSeconds(5);

        private readonly object _Lock = new object();
        private readonly SerialPort _SerialPort;
        private DateTime _LastReceived = DateTime.MinValue;

        public MForce(byte comport)
        {
            if (comport == 0)
                return;

            string port = "COM" + comport;

            try
            {
                if (SerialPort.GetPortNames().Contains(port))
                {
                    _SerialPort = new SerialPort(port, 9600, Parity.None, 8, StopBits.One);
                    _SerialPort.Open();
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine($"{port}: {ex.Message}");
            }
        }

        public int BytesToRead => IsOpen ? _SerialPort.BytesToRead : 0;

        public bool IsCommunicating => IsOpen && DateTime.Now - _LastReceived < COMMUNICATION_TIMEOUT;

        public bool IsOpen => _SerialPort != null && _SerialPort.IsOpen;

        /// <summary>
        /// What the drive has sent since the last read.
        /// </summary>
        public string ReadExisting
        {
            get
            {
                if (!IsOpen)
                    return string.Empty;

                string text = _SerialPort.ReadExisting();
                if (text.Length > 0)
                    _LastReceived = DateTime.Now;

                return text;
            }
        }

        public void Write(string text)
        {
            lock (_Lock)
            {
                if (IsOpen)
                    _SerialPort.Write(text);
            }
        }

        public void Write(byte[] buffer)
        {
            lock (_Lock)
            {
                if (IsOpen)
                    _SerialPort.Write(buffer, 0, buffer.Length);
            }
        }
    }
}
