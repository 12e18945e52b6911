using System.Resources;
using System.IO;

namespace Belrador.Common.Directories
{
    /// <summary>
    /// Files base.
    /// Installs the calibration files into the Smartlab directory.
    /// </summary>
    public abstract class FilesBase<TPaths> where TPaths : IPaths
    {
        #region Properties

        /// <summary>
        /// Resource names must match the file names that are installed, since the strings are
        /// looked up by name.
        /// </summary>
        protected abstract ResourceManager ResourceManager { get; }

        protected TPaths Paths { get; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Belrador.Common.Directories.FilesBase{TPaths}"/> class.
        /// </summary>
        /// <param name="paths">Paths.</param>
        public FilesBase(TPaths paths)
        {
            Paths = paths;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Determines whether the unicard model exists for the specified filename.
        /// This avoids overwritting existing unicard models that have been installed.
        /// </summary>
        /// <returns><c>true</c> if this instance does unicard model exist the specified filename; otherwise, <c>false</c>.</returns>
        /// <param name="filename">Filename.</param>
        protected bool DoesUnicardModelExist(string filename)
        {
            // Paths.Calibration ends with a backslash, so the name is appended straight on; for
            // example "Model" becomes the calibration folder followed by "Model.xml".
            var filepath = string.Format("{0}{1}.xml", Paths.Calibration, filename);

            if (File.Exists(filepath))
                return true;

            return false;
        }

        /// <summary>
        /// Installs the file to the destination filepath from the list of resources.
        /// </summary>
        /// <param name="filepath">Filepath.</param>
        /// <param name="resourcename">Resourcename.</param>
        /// <param name="overwriteExisting">If set to <c>true</c> overwrite existing.</param>
        protected void InstallFile(string filepath, string resourcename, bool overwriteExisting = false)
        {
            // Without the overwrite flag an existing file is kept, so user edits survive
            // reinstalling.
            if (overwriteExisting)
                File.WriteAllText(filepath, ResourceManager.GetString(resourcename));
            else if (!File.Exists(filepath))
                File.WriteAllText(filepath, ResourceManager.GetString(resourcename));
        }

        /// <summary>
        /// Installs the unicard model from the asset directory to the SmartLab/Calibration.
        /// </summary>
        /// <param name="filename">Filename.</param>
        protected void InstallUnicard(string filename)
        {
            // An installed model is never replaced; only missing ones are written from the
            // resources.
            if (!DoesUnicardModelExist(filename))
            {
                CopyUnicardModel(filename);
            }
        }

        /// <summary>
        /// Copies the unicard model from the asset directory to the SmartLab/Calibration.
        /// </summary>
        /// <param name="filename">Filename.</param>
        void CopyUnicardModel(string filename)
        {
            var filepath = string.Format("{0}{1}.xml", Paths.Calibration, filename);

            // The resource is looked up by the bare filename, without the ".xml" extension.
            File.WriteAllText(filepath, ResourceManager.GetString(filename));
        }

        #endregion
    }
}
