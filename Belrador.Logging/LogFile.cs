using System;
using System.IO;

namespace Belrador.Logging
{
    /// <summary>
    /// Appends text to a log file, creating its folder first. The callers name either the log file
    /// itself (a path ending in a file extension) or a folder that the log file goes in.
    /// </summary>
    internal static class LogFile
    {
        const string DEFAULT_FILE_NAME = "DebugLog";
        const string EXTENSION = ".txt";
        static readonly object _Lock = new object();

        internal static string GetPath(string directoryOrFilePath, string fileName)
        {
            if (!String.IsNullOrEmpty(Path.GetExtension(directoryOrFilePath)))
                return directoryOrFilePath;

            if (String.IsNullOrEmpty(fileName))
                fileName = DEFAULT_FILE_NAME;
            if (String.IsNullOrEmpty(Path.GetExtension(fileName)))
                fileName += EXTENSION;

            if (directoryOrFilePath.EndsWith("\\") || directoryOrFilePath.EndsWith("/"))
                return directoryOrFilePath + fileName;

            return Path.Combine(directoryOrFilePath, fileName);
        }

        internal static void Append(string path, string text)
        {
            lock (_Lock)
            {
                try
                {
                    string directory = Path.GetDirectoryName(path);
                    if (!String.IsNullOrEmpty(directory))
                        Directory.CreateDirectory(directory);

                    File.AppendAllText(path, text + Environment.NewLine);
                }
                catch (IOException) { }
                catch (UnauthorizedAccessException) { }
            }
        }

        internal static string Describe(Exception ex)
        {
            return ex == null ? String.Empty : $"{ex.GetType().FullName}: {ex.Message}{Environment.NewLine}{ex.StackTrace}";
        }
    }
}
