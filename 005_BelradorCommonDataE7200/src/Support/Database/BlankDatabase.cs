using System.Data.SQLite;
using System.IO;

namespace Belrador.Common.Data.E7200.Support.Database
{
    /// <summary>
    /// The blank database that new databases are copied from, made where it is missing from the
    /// schema that ships in this assembly (BrivabexSQL2015.sql).
    /// </summary>
    internal static class BlankDatabase
    {
        internal static void CreateIfMissing(string fullPath)
        {
            if (File.Exists(fullPath))
                return;

            using (var schema = new StreamReader(typeof(BlankDatabase).Assembly.GetManifestResourceStream("BrivabexSQL2015.sql")))
            using (var connection = new SQLiteConnection($"data source={fullPath}"))
            {
                connection.Open();
                using (var command = new SQLiteCommand(schema.ReadToEnd(), connection))
                    command.ExecuteNonQuery();
            }
        }
    }
}
