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
        MSD = 8,

        // The names the program uses for the same types: the method screens' names, the method
        // file extensions, the default method of each 7200 type, and the run type each process
        // records for a row of each file type (CTD3, MPT3, MIL3, LP13 are run types 1 to 4 in
        // every process).
        Error = NONE,
        Ctd = CTD, CTD3 = CTD, Cts3 = CTD, Default = CTD,
        Mpt = MPT, MPT3 = MPT, Tekmar3 = MPT,
        Mil = MIL, MIL3 = MIL, Millam = MIL, Millersville3 = MIL, Millionaire = MIL,
        Lp1 = LP1, UHP = LP1,
        Cts = CTS, CtsDefault = CTS,
        CtsC2 = CTSC2, Cts_C2 = CTSC2, C2 = CTSC2, CtsC2Default = CTSC2,
        CtsLN2 = CTSLN2, CtsLN2Default = CTSLN2
    }
}
