using Belrador.Common.Data.Connections;
using System;

namespace Belrador.Common.Data.E7200.Models.DataSource
{
    /// <summary>
    /// Base DataSource that all DataSources in Belrador.Common.Data will inherit from.
    /// </summary>
    public abstract class DataSourceModelBase
    {
        #region Fields

        private ConnectionModel _ConnectionModel;

        #endregion Fields

        #region Public Constructors

        public DataSourceModelBase(string nameOrConnectionString)
        {
            Initialize(nameOrConnectionString);
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Connection String of the database path.
        /// </summary>
        public string ConnectionString => _ConnectionModel.ConnectionString;

        public string DefaultConnectionStringName => _ConnectionModel.DefaultConnectionStringName;

        /// <summary>
        /// File path of the Database
        /// </summary>
        public string DatabaseFilePath => _ConnectionModel.DatabaseFilePath;

        /// <summary>
        /// Database Directory Path
        /// </summary>
        public string DatabaseDirectory => _ConnectionModel.DatabaseDirectory;

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Determines if the database can be opened. This is used before performing any operations.
        /// </summary>
        /// <returns>bool - true if it pasess, false if it fails.</returns>
        public bool CanOpen()
        {
            // Stays false when the database does not exist, so false means missing and a
            // connection failure surfaces as an exception.
            bool canOpen = false;
            try
            {
                if (Exists())
                {
                    var db = new BrivabexSQL2015Entities(ConnectionString);
                    // Opens and closes at once only to prove the connection works; nothing is kept
                    // open.
                    db.Database.Connection.Open();
                    db.Database.Connection.Close();
                    canOpen = true;
                }
            }
            catch (Exception ex)
            {
                // Rethrowing with "throw ex" resets the stack trace to this method.
                throw ex;
            }

            return canOpen;
        }

        /// <summary>
        /// Determines if the database exists at the set connection string. Does not open the connection.
        /// </summary>
        /// <returns>bool - true if the database exists</returns>
        public bool Exists()
        {
            bool exists = false;
            try
            {
                // Uses the Entity Framework existence check, which asks the server and does not
                // open this context for queries.
                var db = new BrivabexSQL2015Entities(ConnectionString);
                exists = db.Database.Exists();
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return exists;
        }

        #endregion Public Methods
        #region Private Methods

        private void Initialize(string nameOrConnectionString)
        {
            // The name or connection string given to the constructor is resolved once here, and
            // every path property reads from the result.
            _ConnectionModel = new ConnectionModel(nameOrConnectionString);
        }

        #endregion Private Methods
    }
}
