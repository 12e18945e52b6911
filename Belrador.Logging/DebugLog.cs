using System;
using System.Diagnostics;

namespace Belrador.Logging
{
    /// <summary>
    /// Writes debug messages and exceptions, with the time, to a text log.
    /// </summary>
    public static class DebugLog
    {
        /// <param name="logDirectoryOrPath">The log folder, or the full path of the log file.</param>
        /// <param name="ex">The exception to write.</param>
        /// <param name="fileName">The log file name inside the folder; empty gives the default name.</param>
        public static void WriteToLog(string logDirectoryOrPath, Exception ex, string fileName = "")
        {
            LogFile.Append(LogFile.GetPath(logDirectoryOrPath, fileName), $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {LogFile.Describe(ex)}");
        }

        /// <param name="logDirectoryOrPath">The log folder, or the full path of the log file.</param>
        /// <param name="message">The message to write.</param>
        /// <param name="fileName">The log file name inside the folder; empty gives the default name.</param>
        /// <param name="isDebugOutput">Also writes the message to the debug output.</param>
        public static void WriteToLog(string logDirectoryOrPath, string message, string fileName = "", bool isDebugOutput = false)
        {
            if (isDebugOutput)
                Debug.WriteLine(message);

            LogFile.Append(LogFile.GetPath(logDirectoryOrPath, fileName), $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {message}");
        }
    }
}
