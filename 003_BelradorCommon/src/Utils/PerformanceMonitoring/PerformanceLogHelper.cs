/*
 * Appends text lines to a single log file whose path is fixed when the helper is built. The file
 * is opened and closed for every line, and write failures are traced but not rethrown.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Belrador.Common.Utils.PerformanceMonitoring
{
    internal class PerformanceLogHelper
    {
        private string _LogPath;

        internal PerformanceLogHelper(string logPath)
        {
            // A null, empty or whitespace path is rejected at construction, so PrintOutToLog
            // always has a path to open.
            if (string.IsNullOrWhiteSpace(logPath))
                throw new ArgumentNullException("Log path must have a value");
            _LogPath = logPath;
        }

        internal void PrintOutToLog(string line)
        {
            try
            {
                // Append mode creates the file if it is missing. The using block releases it after
                // each line.
                using (StreamWriter streamWriter = new StreamWriter(_LogPath, append: true))
                {
                    streamWriter.WriteLine(line);
                }
            }
            catch (Exception ex)
            {
                // A failed write drops that line, and logging continues on the next call.
                Trace.WriteLine(ex.Message);
                Trace.WriteLine(ex.StackTrace);
            }
        }
    }
}
