using Belrador.Common;

namespace Belrador.Common.Directories
{
    /// <summary>
    /// File extensions base.
    /// </summary>
    public abstract class FileExtensionsBase
	{
        #region Fields

        /// <summary>
        /// Suffixes that derived classes can pass to GetFileExtension; for example an instrument
        /// named "X" with "Method" gives "X.Method".
        /// </summary>
        protected const string DEFAULT_CONFIG_EXTENSION = "Config";
		protected const string DEFAULT_METHOD_EXTENSION = "Method";
		protected const string DEFAULT_OVERRIDE_EXTENSION = "Override";
		protected const string DEFAULT_SEQUENCE_EXTENSION = "Seq";

		#endregion

		#region Fields

		/// <summary>
		/// Gets the name of the instrument.
		/// </summary>
		/// <value>The name of the instrument.</value>
		public abstract string InstrumentName { get; }

        /// <summary>
        /// Generate the configuration file extension.
        /// </summary>
        /// <returns>The configuration file extension.</returns>
		public abstract string BuildConfigurationFileExtension();

        /// <summary>
        /// Generate the method file extension.
        /// </summary>
        /// <returns>The method file extension.</returns>
		public abstract string BuildMethodFileExtension();

        /// <summary>
        /// Generate the override file extension.
        /// </summary>
        /// <returns>The override file extension.</returns>
		public abstract string BuildOverrideFileExtension();

        /// <summary>
        /// Generate the sequence file extension.
        /// </summary>
        /// <returns>The sequence file extension.</returns>
		public abstract string BuildSequenceFileExtension();

		#endregion

		#region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Belrador.Common.Directories.FileExtensionsBase"/> class.
        /// </summary>
		public FileExtensionsBase()
		{
			// Abstract methods are called from the base constructor, so overrides run before the
			// derived constructor body and must not rely on fields that constructor sets.
			Configuration = BuildConfigurationFileExtension();

			Override = BuildOverrideFileExtension();

			Method = BuildMethodFileExtension();

			Sequence = BuildSequenceFileExtension();
		}

		#endregion

		#region Properties

        /// <summary>
        /// Gets the configuration file extension.
        /// </summary>
        /// <value>The configuration file extension.</value>
		public string Configuration { get; }

        /// <summary>
        /// Gets the method file extension.
        /// </summary>
        /// <value>The method file extension.</value>
		public string Method { get; }

        /// <summary>
        /// Gets the override file extension.
        /// </summary>
        /// <value>The override file extension.</value>
		public string Override { get; }

        /// <summary>
        /// Gets the sequence file extension.
        /// </summary>
        /// <value>The sequence file extension.</value>
		public string Sequence { get; }

		#endregion

		#region Nonpublic implementation

        /// <summary>
        /// Gets the file extension from the build command.
        /// </summary>
        /// <returns>The file extension.</returns>
        /// <param name="extension">Extension.</param>
        protected string GetFileExtension(string extension)
		{
			// Called during base construction through the Build methods, so InstrumentName must
			// not depend on state the derived constructor sets.
			return InstrumentName + "." + extension;
		}

		#endregion
	}
}
