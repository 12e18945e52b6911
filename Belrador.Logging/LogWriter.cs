namespace Belrador.Logging
{
    /// <summary>
    /// Appends lines of text to a log file.
    /// </summary>
    public static class LogWriter
    {
        public static void WriteToFile(string path, string text)
        {
            LogFile.Append(LogFile.GetPath(path, null), text);
        }
    }
}
