using System.Data.Common;
using System.IO;

namespace Belrador.Common.Data.Connections
{
    /// <summary>
    /// A connection name or a connection string, resolved to the connection string and to the
    /// database file it names with "data source".
    /// </summary>
    public class ConnectionModel
    {
        public ConnectionModel(string nameOrConnectionString)
        {
            string connectionString = ConnectionSupport.GetConnectionStringFromConnectionName(nameOrConnectionString);
            if (connectionString != null)
                DefaultConnectionStringName = nameOrConnectionString;

            ConnectionString = connectionString ?? nameOrConnectionString;

            var builder = new DbConnectionStringBuilder { ConnectionString = ConnectionString };
            if (builder.TryGetValue("data source", out object dataSource))
            {
                DatabaseFilePath = (string)dataSource;
                DatabaseDirectory = Path.GetDirectoryName(DatabaseFilePath);
            }
        }

        public string ConnectionString { get; }

        /// <summary>
        /// The connection name this model was made from; null when it was made from a connection
        /// string.
        /// </summary>
        public string DefaultConnectionStringName { get; }

        public string DatabaseFilePath { get; }

        public string DatabaseDirectory { get; }
    }
}
