namespace Belrador.Common.Data.E7200
{
    using System.Data.Common;
    using System.Data.Entity;
    using System.Data.Entity.Core.Common;
    using System.Data.Entity.Infrastructure;
    using System.Data.SQLite;
    using System.Data.SQLite.EF6;
    using System.Runtime.CompilerServices;
    using Belrador.Common.Data.Connections;
    using Belrador.Common.Data.E7200.Constants;

    /// <summary>
    /// Entity Framework's set-up for the run database, made in code because .NET reads neither the
    /// provider section nor the connection strings of App.config. Entity Framework finds this class
    /// beside the context.
    /// </summary>
    public class BrivabexSQL2015Configuration : DbConfiguration
    {
        /// <summary>
        /// The connection name stands for the file that start-up makes with
        /// FileSupport.CreateNewDatabase: Paths.Current.Database + "BrivabexSQL2015.db". On Linux
        /// this Windows path is a file name in the working directory.
        /// </summary>
        public const string ConnectionString = @"data source=C:\SmartLabs\Data\7200\Database\BrivabexSQL2015.db;failifmissing=True";

#pragma warning disable CA2255 // this part's own connection entry, added when the part loads
        [ModuleInitializer]
        internal static void AddConnectionString()
        {
            ConnectionSupport.ConnectionStrings[AppConstants.E7200_CONNECTION_STRING_NAME] = ConnectionString;
        }

        public BrivabexSQL2015Configuration()
        {
            var providerServices = (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices));
            SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
            SetProviderFactory("System.Data.SQLite.EF6", SQLiteProviderFactory.Instance);
            SetProviderServices("System.Data.SQLite", providerServices);
            SetProviderServices("System.Data.SQLite.EF6", providerServices);
            SetDefaultConnectionFactory(new SQLiteConnectionFactory());

            // The database is made from the shipped schema, never by Entity Framework.
            SetDatabaseInitializer<BrivabexSQL2015Entities>(null);
        }

        /// <summary>
        /// Opens a connection name or a connection string on SQLite.
        /// </summary>
        private sealed class SQLiteConnectionFactory : IDbConnectionFactory
        {
            public DbConnection CreateConnection(string nameOrConnectionString)
            {
                return new SQLiteConnection(new ConnectionModel(nameOrConnectionString).ConnectionString);
            }
        }
    }
}
