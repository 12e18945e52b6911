namespace Belrador.Common.Globalization.Dictionaries
{
    /// <summary>
    /// The keys of ErrorDictionary's messages, by number.
    /// </summary>
    public static class ErrorNumber
    {
        public const int E106 = 106;
        public const int E107 = 107;
        public const int E108 = 108;
        public const int E112 = 112;
    }
}
