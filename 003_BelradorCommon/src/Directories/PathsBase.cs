using System.IO;

namespace Belrador.Common.Directories
{
    /// <summary>
    /// SmartLab path container and directory builder.
    /// </summary>
    public abstract class PathsBase : IPaths
    {
        #region Constants

        /// <summary>
        /// Each folder constant ends with a backslash, because Combine joins by plain concatenation
        /// with no separator.
        /// </summary>
        protected const string CALIBRATION = @"Calibration\";
        protected const string CONFIGURATION = @"Configuration\";
        protected const string METHODS = @"Methods\";
        protected const string SEQUENCES = @"Sequences\";
        protected const string LOGS = @"Logs\";
        const string APPLICATIONS = @"Applications\";
        const string DATA = @"Data\";
        const string DATABASE = @"Database\";
        const string SMARTLABS = @"SmartLabs\";

        #endregion

        #region Properties

        /// <summary>
        /// Gets the name of the application data directory.
        /// </summary>
        /// <value>The name of the application data.</value>
        public abstract string ApplicationData { get; }

        #endregion

        #region Data members

        /// <summary>
        /// installDisk must end with a separator; for example "D:\\" gives "D:\\SmartLabs\\".
        /// </summary>
        readonly string _InstallDisk = "C:\\";

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Belrador.Common.Directories.PathsBase"/> class.
        /// </summary>
        /// <param name="installDisk">Installation disk.</param>
        public PathsBase(string installDisk = "C:\\")
        {
            _InstallDisk = installDisk;
        }        

        #endregion

        #region Properties

        /// <summary>
        /// Gets the database directory.
        /// </summary>
        /// <value>The database directory.</value>
        public string Database { get { return Combine(ApplicationData, DATABASE); } }

        /// <summary>
        /// Gets the applications directory.
        /// </summary>
        /// <value>The applications directory.</value>
        public string Applications { get { return Combine(SmartLabs, APPLICATIONS); } }

        /// <summary>
        /// Gets the calibration directory.
        /// </summary>
        /// <value>The calibration directory.</value>
        public string Calibration { get { return Combine(ApplicationData, CALIBRATION); } }

        /// <summary>
        /// Gets the sequences directory.
        /// </summary>
        /// <value>The sequences directory.</value>
        public string Sequences { get { return Combine(ApplicationData, SEQUENCES); } }

        /// <summary>
        /// Gets the configuration directory.
        /// </summary>
        /// <value>The configuration directory.</value>
        public string Configuration { get { return Combine(ApplicationData, CONFIGURATION); } }

        /// <summary>
        /// Gets the data directory.
        /// </summary>
        /// <value>The data directory.</value>
        public string Data { get { return Combine(SmartLabs, DATA); } }

        /// <summary>
        /// Gets the methods directory.
        /// </summary>
        /// <value>The methods directory.</value>
        public string Methods { get { return Combine(ApplicationData, METHODS); } }

        /// <summary>
        /// Gets the logs directory.
        /// </summary>
        /// <value>The logs directory.</value>
        public string Logs { get { return Combine(ApplicationData, LOGS); } }

        /// <summary>
        /// Gets the smart labs directory.
        /// </summary>
        /// <value>The smart labs directory.</value>
        public string SmartLabs { get { return DiskCombine(SMARTLABS); } }

        #endregion

        #region Methods

        /// <summary>
        /// Creates the directories.
        /// </summary>
        public virtual void CreateDirectories()
        {
            // Parents come before children, so SmartLabs is created before Applications and Data;
            // Directory.CreateDirectory would also build missing parents anyway. Sequences is left
            // out of this list.
            CreateDirectory(SmartLabs);            
            CreateDirectory(Applications);
            CreateDirectory(Data);
            CreateDirectory(ApplicationData);
            CreateDirectory(Methods);
            CreateDirectory(Calibration);
            CreateDirectory(Configuration);
            CreateDirectory(Database);
            CreateDirectory(Logs);
        }        

        /// <summary>
        /// Combine the specified prefix and suffix.
        /// </summary>
        /// <returns>The combine.</returns>
        /// <param name="prefix">Prefix.</param>
        /// <param name="suffix">Suffix.</param>
        protected string Combine(string prefix, string suffix)
        {
            // Plain concatenation, so the prefix must already end with a backslash.
            return string.Format("{0}{1}", prefix, suffix);
        }

        /// <summary>
        /// Creates the directory if it does not exist.
        /// </summary>
        /// <param name="path">Path.</param>
        protected void CreateDirectory(string path)
        {
            // The existence check keeps repeated calls harmless.
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Combines the path to the data directory.
        /// </summary>
        /// <returns>The combine.</returns>
        /// <param name="path">Path.</param>
        protected string DiskCombine(string path)
        {
            return string.Format("{0}{1}", _InstallDisk, path);
        }

        #endregion
    }        
}
