/*
 * Talks to one unicard board over a serial port using fixed-size frames: 16-byte commands go out
 * and 32-byte replies come in, at 9600 baud with 8 data bits, no parity and one stop bit. The
 * constructor builds the port object and buffers, but Open must succeed before Read or Write send
 * or receive anything; RetryConnection closes the port, waits and reopens it. Both directions
 * accept a frame only when its first byte is the board number or the board number plus 64. Replies
 * land in one reused 32-byte buffer exposed by GetInput, and most port failures are caught and
 * then logged or written to debug output.
 */
using Belrador.Common.Functions.Formats.Numerics;
using Belrador.Logging;
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading.Tasks;

namespace Belrador.SL2.Protocols {
    /// <summary>Provides the ability to communicate with the unicard hardware via the <see cref="System.IO.Ports.SerialPort"/> class.</summary>
    internal class RS232 : IDisposable {

        /// <summary>
        /// Board numbers above 191 make Initalize throw an OverflowException, because the start
        /// byte BoardNumber + 64 must fit in a byte.
        /// </summary>
        internal RS232(byte boardNumber, byte comport, string logDirectory = @"C:\SmartLabs\Data\ErrorLogs\") {
            BoardNumber = boardNumber;
            Comport = comport;
            _LogDirectory = logDirectory;
            _LogFileName = $"Board{BoardNumber}RS232";
            Initalize();
        }

        const byte THIRTEEN = 13;
        /// <summary>
        /// Holds the last accepted reply. GetInput returns this same array, and each successful
        /// Read overwrites it in place, so callers holding it see later replies.
        /// </summary>
        byte[] _Input;
        byte[] _Output;
        SerialPort _SerialPort;
        readonly string _LogDirectory;
        readonly string _LogFileName;
        bool _WritingToDebug;

        public byte BoardNumber { get; }

        public byte Comport { get; }

        /// <summary>Returns the current contents of the _Input buffer.</summary>
        internal byte[] GetInput() {
            return _Input;
        }

        /// <summary>Reconnect to the communciations buffer when a comm drop occurs.</summary>
        internal bool RetryConnection() {
            WriteToLog("Communication dropped (no reply for 1 second).  Attempting to reconnect...");
            Close();
            // Blocks the calling thread for about 200 ms between closing and reopening; the result
            // is whatever Open returns.
            Task.Delay(200).Wait();
            return Open();
        }

        private void WriteToLog(string message) {
            if (string.IsNullOrWhiteSpace(message)) return;
            DebugLog.WriteToLog(_LogDirectory, message, _LogFileName, false);
        }

        private void WriteToLog(Exception ex) {
            if (ex == null) return;
            DebugLog.WriteToLog(_LogDirectory, ex, _LogFileName);
        }

        /// <summary>Opens the communications port and configures the settings.</summary>
        internal bool Open() {
            try {
                string port = $"COM{Comport}";
                // A Comport of 0 means no port, so nothing is opened or logged and Open returns
                // false.
                if (Comport > 0) {
                    // A name the system does not list raises an IOException, which the catch below
                    // logs, so Open returns false instead of throwing.
                    if (SerialPort.GetPortNames().Contains(port)) {
                        _SerialPort.PortName = port;
                        _SerialPort.BaudRate = 9600;
                        _SerialPort.Parity = Parity.None;
                        _SerialPort.DataBits = 8;
                        _SerialPort.StopBits = StopBits.One;
                        _SerialPort.Open();
                        // Drops bytes queued before opening so they are not read as part of the
                        // first reply.
                        _SerialPort.DiscardInBuffer();
                        _SerialPort.DiscardOutBuffer();
                        // The threshold of 32 matches the reply frame size that GetBytes reads.
                        _SerialPort.ReceivedBytesThreshold = 32;
                        return true;
                    } else {
                        throw new IOException($"{port} Not Found.");
                    }
                }
            } catch (Exception ex) {
                WriteToLog(ex);
                System.Diagnostics.Debug.WriteLine(ex.Message);
                System.Diagnostics.Debug.WriteLine(ex.StackTrace);
            }
            return false;
        }

        /// <summary>Closes the communications port.</summary>
        internal void Close() {
            if (_SerialPort == null) return; //Unit test fix.
            try {
                if (_SerialPort.IsOpen) _SerialPort.Close();
            } catch (Exception ex) {
                WriteToLog(ex);
            }
        }

        /// <summary>
        /// Reads a response from the comm port.
        /// <remarks>Returns true if it read a response.</remarks>
        /// </summary>
        internal bool Read() {
            try {
                if (Comport > 0 && _SerialPort != null && _SerialPort.IsOpen) {
                    // Waits until a whole 32-byte reply is queued; with fewer bytes, Read returns
                    // false and leaves them for a later call.
                    if (_SerialPort.BytesToRead >= 32) {
                        var response = GetBytes();
                        // Example: for board 3, replies starting with 3 or 67 are accepted. Any
                        // other reply is dropped, and because GetBytes already discarded the input
                        // buffer, that reply is lost.
                        if (response[0] == BoardNumber || response[0] == BoardNumber + 64) {
                            System.Buffer.BlockCopy(response, 0, _Input, 0, response.Length);
                            return true;
                        }
                    }
                }
            } catch (Exception ex) {
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Writes an array to the communication port.
        /// <remarks>Expects an Exact 16 byte Array!
        /// Returns true if the write succeeded.</remarks>
        /// </summary>
        internal bool Write(byte[] output) {
            for (int i = 0; i < 16; i++) _Output[i] = 0;
            // The output array must hold at least 16 bytes; this copy runs before the try, so a
            // shorter array throws to the caller.
            for (int i = 0; i < 16; i++) _Output[i] = output[i];
            try {
                if (_SerialPort.IsOpen) {
                    // Example: for board 3, a frame starting with 3 or 67 is sent; any other start
                    // byte sends nothing and returns false.
                    if (BoardNumber == _Output[0] || BoardNumber + 64 == _Output[0]) {
                        _SerialPort.Write(_Output, 0, 16);
                        return true;
                    } else {
                        System.Diagnostics.Debug.WriteLine("COM{0} Board: {1}. Message: {2}", Comport, BoardNumber, "Could not write.");
                        return false;
                    }
                } else {
                    // Comport 0 counts as no port, so only a real port that is closed produces the
                    // throttled message.
                    if (Comport > 0) WritePortClosedMessage();
                    return false;
                }
            } catch (Exception ex) {
                System.Diagnostics.Debug.WriteLine("COM{0} Board: {1}. Message: {2}", Comport, BoardNumber, ex.Message);
                return false;
            }
        }

        private void WritePortClosedMessage() {
            // Schedules the message 10 seconds ahead and ignores further calls until it is
            // written, so repeated writes to a closed port give at most one debug line per window.
            if (_WritingToDebug) return;
            _WritingToDebug = true;
            Task.Delay(TimeSpan.FromSeconds(10))
                .ContinueWith(_ => WritePortClosedToDebug());
        }

        private void WritePortClosedToDebug() {
            System.Diagnostics.Debug.WriteLine("COM{0} Board: {1}. Message: {2}", Comport, BoardNumber, "Port Closed.");
            // Clearing the flag lets the next write to a closed port schedule another message.
            _WritingToDebug = false;
        }

        /// <summary>Reads the response from the comm port into a new 32 byte array.
        /// Discards the contents of the buffer.</summary>
        byte[] GetBytes() {
            // If the port closes partway through, the remaining bytes stay 0 and the loop finishes
            // without reading them.
            byte[] results = new byte[32];
            for (int i = 0; i < 32; i++) {
                if (_SerialPort.IsOpen) {
                    results[i] = Convert.ToByte(_SerialPort.ReadByte());
                }
            }
            // Anything queued beyond the 32 bytes is discarded, so each Read consumes at most one
            // reply.
            if (_SerialPort.IsOpen) _SerialPort.DiscardInBuffer();
            return results;
        }

        private void Initalize() {
            _SerialPort = new SerialPort();
            _Input = new byte[32];
            _Output = new byte[16];
            LoadDefaults();
        }

        private void LoadDefaults() {
            // Example: board 5 gives start byte 69.
            _Output[0] = Convert.ToByte(BoardNumber + 64); //Write Start.
            _Output[15] = THIRTEEN;                      //CR
        }

        #region [  IDisposable Support  ]

        /// <summary>
        /// The finalizer passes false, which skips disposing the SerialPort, a managed object.
        /// </summary>
        ~RS232() {
            Dispose(false);
        }

        bool _Disposed;

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) {
            if (_Disposed) return;

            if (disposing) {
                if (_SerialPort != null) {
                    _SerialPort.Dispose();
                }
            }

            _Disposed = true;
        }

        #endregion

    }
}
