namespace Belrador.Common.Enums
{
    public enum VolumeTypes
    {
        /// <summary>
        /// Error is 0, so an unset volume type reads as Error.
        /// </summary>
        Error,

        Canister450mL,
        Canister600mL,
        Canister1L,
        Canister1_4L,
        Canister2_7L,
        Canister3_2L,
        Canister6L,
        Canister15L,
        Custom,
        /// <summary>
        /// Added after Custom, so the existing integer values stay unchanged.
        /// </summary>
        Canister1_4LREV2,
        Canister100mL,
        /// <summary>
        /// Reservoir volumes of the CTS-C2, in liters.
        /// </summary>
        Volume1_0,
        Volume3_0,
        Volume6_0,
        FourL,
        V1600ml,
        _3600,

        NotSet = Error,
        ml6 = Canister6L,
        /// <summary>
        /// The transfer line volume, the same 3600 mL.
        /// </summary>
        Transfer_Line_To_M4_formerly_C2 = _3600
    };
}
