/*
 * Holds one shared Paths object rooted at C:\ that adds a 7200 data folder and a LeakChecks folder
 * under it, and creates them along with the autosampler's own directories.
 */
using System;
using Belrador.Common.Directories;

namespace Brivabex.Infrastructure.Directories
{
   internal sealed class Paths : PathsBase
    {
        #region Constructors

        static Paths() => Current = new Paths();

        private Paths() : base(@"C:\") { }

        #endregion

        #region Public Static Properties

        public static Paths Current { get; }

        #endregion

        #region Public Overridden Properties

        public override String ApplicationData
        {
            // LeakChecks is built from this value, so changing it moves that folder too.
            get { return Combine(Data, @"7200\"); }
        }

        #endregion

        #region Public Methods
        public override void CreateDirectories()
        {
            // The autosampler's directories are created first, then this application's Sequences
            // and LeakChecks folders, then whatever the base class creates.
            Belrador.Instruments.AutoSamplers.E7650.Directories.Paths.Current.CreateDirectories();
            CreateDirectory(Sequences);
            CreateDirectory(LeakChecks);

            base.CreateDirectories();
        }
        #endregion

        #region Public Properties

        public String LeakChecks
        {
            get { return Combine(ApplicationData, @"LeakChecks\"); }
        }
 
        #endregion
    }
}
