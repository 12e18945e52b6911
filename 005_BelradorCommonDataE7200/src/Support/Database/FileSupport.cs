using System;
using System.IO;

namespace Belrador.Common.Data.E7200.Support.Database
{
    using System;
    using System.IO;
    using Belrador.Common.Data.Support;

    public static class FileSupport
    {
        /// <summary>
        /// Copies the blank template, which is looked up in the current working directory and not
        /// the executable folder, and is made there from the shipped schema when it is missing.
        /// </summary>
        public static bool CreateNewDatabase(String newDatabaseFullPath)
        {
            string directory = Directory.GetCurrentDirectory();
            string fullPath = Belrador.Common.Data.Support.FileSupport.GetFullPath(directory, "BrivabexSQL2015.db");
            BlankDatabase.CreateIfMissing(fullPath);

            return Belrador.Common.Data.Support.FileSupport.CreateNewDatabaseFromBlankDatabase(fullPath, newDatabaseFullPath);
        }

        /// <summary>
        /// Same template source; the target is given as a directory and a file name.
        /// </summary>
        public static bool CreateNewDatabase(String newDatabaseDirectory, String newDatabaseName)
        {
            string directory = Directory.GetCurrentDirectory();

            return Belrador.Common.Data.Support.FileSupport.CreateNewDatabaseFromBlankDatabase( directory, "BrivabexSQL2015.db", newDatabaseDirectory, newDatabaseName);
        }
    }
}
