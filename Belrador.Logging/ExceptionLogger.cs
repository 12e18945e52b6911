using System;
using System.Diagnostics;

namespace Belrador.Logging
{
    /// <summary>
    /// Writes exceptions and error messages, with the time, to an error log file.
    /// </summary>
    public static class ExceptionLogger
    {
        /// <param name="message">What was being done when the error happened.</param>
        /// <param name="ex">The exception to write.</param>
        /// <param name="logPath">The log file, or the folder it goes in.</param>
        /// <param name="isTimeStamped">Starts the entry with the time.</param>
        /// <param name="isDebugOutput">Also writes the entry to the debug output.</param>
        public static void WriteToFile(string message, Exception ex, string logPath, bool isTimeStamped = true, bool isDebugOutput = false)
        {
            Write($"{message}{Environment.NewLine}{LogFile.Describe(ex)}", logPath, isTimeStamped, isDebugOutput);
        }

        public static void WriteToFile(Exception ex, string logPath, bool isTimeStamped = true, bool isDebugOutput = false)
        {
            Write(LogFile.Describe(ex), logPath, isTimeStamped, isDebugOutput);
        }

        /// <param name="isStackTraced">Adds the stack of the caller to the entry.</param>
        public static void WriteToFile(string message, string logPath, bool isTimeStamped = true, bool isDebugOutput = false, bool isStackTraced = false)
        {
            if (isStackTraced)
                message += Environment.NewLine + new StackTrace(1, false);

            Write(message, logPath, isTimeStamped, isDebugOutput);
        }

        static void Write(string text, string logPath, bool isTimeStamped, bool isDebugOutput)
        {
            if (isTimeStamped)
                text = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {text}";
            if (isDebugOutput)
                Debug.WriteLine(text);

            LogFile.Append(LogFile.GetPath(logPath, "ExceptionLog"), text);
        }
    }
}
