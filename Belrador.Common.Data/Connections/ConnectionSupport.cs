using System.Collections.Generic;

namespace Belrador.Common.Data.Connections
{
    /// <summary>
    /// The connection strings by name. They stood in the application config's connectionStrings
    /// section, which .NET does not read for this program, so the part that owns a connection adds
    /// its entry here in code.
    /// </summary>
    public static class ConnectionSupport
    {
        public static IDictionary<string, string> ConnectionStrings { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Returns the connection string stored under this name, or null when there is none.
        /// </summary>
        public static string GetConnectionStringFromConnectionName(string connectionName)
        {
            return ConnectionStrings.TryGetValue(connectionName, out string connectionString) ? connectionString : null;
        }
    }
}
