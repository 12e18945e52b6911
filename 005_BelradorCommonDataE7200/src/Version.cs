/*
 * Standalone row of database, file and assembly version strings with a note, with no link to any
 * header.
 */
namespace Belrador.Common.Data.E7200
{
    using System;
    
    public partial class Version
    {
        public long VersionId { get; set; }
        public string DatabaseVersion { get; set; }
        public string FileVersion { get; set; }
        public string AssemblyVersion { get; set; }
        public string Note { get; set; }
    }
}
