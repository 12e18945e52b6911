namespace Belrador.Common.Data.E7200.Enums
{
    public enum MethodTypes : int
    {
        /// <summary>
        /// These values are the same numbers MethodTypesConverter.ToInt32 returns.
        /// </summary>
        NONE = 0, CTD = 1, MPT = 2, MIL = 3, LP1 = 4, CTS = 5, CTSC2 = 6, CTSLN2 = 7,

        /// <summary>
        /// A default method of its own that opens CTD3 files; it has no run type of its own.
        /// </summary>
        MSD = 8
    }
}
