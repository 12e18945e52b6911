/*
 * Holds one shared Files object, built on the shared Paths object, that hands the base file helper
 * this assembly's resource manager and asks it to install one fixed tray file and a fixed list of
 * board names.
 */
using Belrador.Common.Directories;
using System.Resources;
using Brivabex.Properties;

namespace Brivabex.Infrastructure.Directories
{
    internal sealed class Files : FilesBase<Paths>
    {
        #region Constructors
        
        /// <summary>
        /// The static constructor runs before Current is first read, so every caller gets this one
        /// instance.
        /// </summary>
        static Files() => Current= new Files();

        private Files() : base(Paths.Current) { }
        #endregion
        #region Public Static Properties

        public static Files Current { get; }

        #endregion

        #region Protected Methods

        protected override ResourceManager ResourceManager
        {
            get { return Resources.ResourceManager; }
        }

        #endregion

        #region Public Methods

        public void InstallFiles()
        {
            InstallFile(@"C:\SmartLabs\Data\7650\Trays\Default.TrayFP7650", "Default", false);
        }

        /// <summary>
        /// Eight board names are installed: 4 to 9, 16 and 17.
        /// </summary>
        public void InstallUnicards()
        {
            InstallUnicard("Unicard4");
            InstallUnicard("Unicard5");
            InstallUnicard("Unicard6");
            InstallUnicard("Unicard7");
            InstallUnicard("Unicard8");
            InstallUnicard("Unicard9");
            InstallUnicard("Unicard16");
            InstallUnicard("Unicard17");
        }
        #endregion
    }
}
