/*
 * Holds shared string constants: the seven method file extensions, the export file extensions, the
 * default database file name and a connection string name.
 */
namespace Belrador.Common.Data.E7200.Constants
{
    public static class AppConstants
    {
        /// <summary>
        /// These seven strings are the ones MethodTypesConverter.FromString maps to MethodTypes
        /// values and GetExtensionsString returns for them.
        /// </summary>
        public const string CTD3 = "CTD3";
        public const string MPT3 = "MPT3";
        public const string LP13 = "LP13";
        public const string MIL3 = "MIL3";
        public const string CTS = "CTS";
        public const string CTSC2 = "CTSC2";
        public const string CTSLN2 = "CTSLN2";

        public const string EXPORT_DATABASE_EXTENSION = "db";
        public const string EXPORT_PDF_EXTENSION = "PDF";

        public const string E7200_DEFAULT_DATABASE_NAME = "BrivabexSQL2015.db";

        // Must correspond to the connection string in the app.config file
        public static string E7200_CONNECTION_STRING_NAME = "BrivabexSQL2015Entities";
            
    }
}
