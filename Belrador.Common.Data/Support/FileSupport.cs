using System.IO;

namespace Belrador.Common.Data.Support
{
    /// <summary>
    /// Makes a database file by copying a blank database.
    /// </summary>
    public static class FileSupport
    {
        public static string GetFullPath(string directory, string fileName)
        {
            return Path.Combine(directory, fileName);
        }

        /// <summary>
        /// Copies the blank database to the new path. A database already there is left as it is,
        /// so this can run at every start; it then returns false.
        /// </summary>
        public static bool CreateNewDatabaseFromBlankDatabase(string blankDatabaseFullPath, string newDatabaseFullPath)
        {
            if (File.Exists(newDatabaseFullPath))
                return false;

            File.Copy(blankDatabaseFullPath, newDatabaseFullPath);
            return true;
        }

        public static bool CreateNewDatabaseFromBlankDatabase(string blankDatabaseDirectory, string blankDatabaseName, string newDatabaseDirectory, string newDatabaseName)
        {
            return CreateNewDatabaseFromBlankDatabase(GetFullPath(blankDatabaseDirectory, blankDatabaseName), GetFullPath(newDatabaseDirectory, newDatabaseName));
        }
    }
}
