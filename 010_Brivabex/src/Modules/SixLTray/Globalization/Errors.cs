namespace Brivabex.Modules.SixLTray.Globalization
{
    /// <summary>
    /// Keys of Belrador.Common's ErrorDictionary for the errors the 6L tray check reports.
    /// </summary>
    internal static class Errors
    {
        /// <summary>
        /// "Instrument 7200 is not communicating."
        /// </summary>
        internal const int Cant_Communicate_To_7200 = 4;

        /// <summary>
        /// "Instrument 7650 is not communicating."
        /// </summary>
        internal const int Cant_Communicate_To_7650 = 5;
    }
}
