using System.IO;
using Belrador.Logging;
using System.Diagnostics;
using System;

namespace Belrador.MVVM.Utils.FileBackUp
{
    /// <summary>
    /// Utility class for creating a backup copy of the file located at path <see cref="_FileToBackUpPath"/>, as well as restoring that file.
    /// </summary>
    public sealed class FileBackUpHelper
    {
        private const string ERROR_LOG_PATH = "C:\\ZennoNor\\Data\\ErrorLogs\\FileBackUpHelperErrorLog.txt";

        /// <summary>
        /// Initializes a new instance of the <see cref="FileBackUpHelper"/> and uses <paramref name="backUpFileExtension"/> 
        /// as the back up file extension.
        /// </summary>
        /// <param name="pathOfFileToBackUp"></param>
        /// <param name="backUpFileExtension"></param>
        public FileBackUpHelper(string pathOfFileToBackUp, string backUpFileExtension = ".BackUp")
        {
            _FileToBackUpPath = pathOfFileToBackUp;
            SetBackUpFileExtension(backUpFileExtension);
        }

        /// <summary>
        /// Attempts to make a Back Up copy of the specified file, at the path followed by the back up file extension.
        /// </summary>
        /// <returns></returns>
        public bool BackUp()
        {
            // The lock serializes backup and restore on this instance only. Other instances
            // pointing at the same file are not coordinated.
            lock(this)
            {
                return TryMakeBackUpCopy();
            }
        }

        /// <summary>
        /// Attempts to retore from the backup file of <see cref="_FileToBackUpPath"/>.
        /// </summary>
        /// <returns>True if operation was a success; otherwise false.</returns>
        public bool Restore()
        {
            lock(this)
            {
                return TryRestoreFromBackUp();
            }
        }

        string _BackUpFileExtension;

        void SetBackUpFileExtension(string backUpFileExtension)
        {
            // A blank extension falls back to ".BackUp". The extension is appended directly, so it
            // should include its dot.
            if (string.IsNullOrWhiteSpace(backUpFileExtension)) _BackUpFileExtension = ".BackUp";
            else _BackUpFileExtension = backUpFileExtension;
        }

        string _FileToBackUpPath;

        string GetBackUpFilePath()
        {
            // The extension is appended to the full name, so "data.xml" becomes "data.xml.BackUp".
            return _FileToBackUpPath + _BackUpFileExtension;
        }

        bool TryMakeBackUpCopy()
        {
            if (!File.Exists(_FileToBackUpPath)) return false;

            try
            {

                var info = new FileInfo(_FileToBackUpPath);
                var bytes = info.Length;
                // Empty files are never copied, so a truncated file cannot overwrite a good
                // backup.
                if (!(bytes > 0)) return false;

                // Overwrite is true: only the most recent backup is kept.
                File.Copy(_FileToBackUpPath, GetBackUpFilePath(), true);

                return true;
            }
            catch (Exception ex)
            {
                ExceptionLogger.WriteToFile(
                                string.Format("TryMakeBackUpCopy: File Path is {0}. Back Up File Path is {1}",
                                                _FileToBackUpPath,
                                                GetBackUpFilePath()),
                                    ex,
                                    ERROR_LOG_PATH,
                                    true,
                                    false);

                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);

            }

            return false;
        }

        bool TryRestoreFromBackUp()
        {
            if (!File.Exists(GetBackUpFilePath())) return false;

            try
            {

                var info = new FileInfo(GetBackUpFilePath());
                var bytes = info.Length;
                // An empty backup is refused, so it never replaces the current file.
                if (!(bytes > 0)) return false;

                File.Copy(GetBackUpFilePath(), _FileToBackUpPath, true);

                return true;
            }
            catch (Exception ex)
            {
                ExceptionLogger.WriteToFile(
                                string.Format("TryMakeBackUpCopy: File Path is {0}. Back Up File Path is {1}",
                                                _FileToBackUpPath,
                                                GetBackUpFilePath()),
                                    ex,
                                    ERROR_LOG_PATH,
                                    true,
                                    false);


                Debug.WriteLine(ex.StackTrace);

            }

            return false;
        }
    }
}
