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
        Canister100mL
    };
}
