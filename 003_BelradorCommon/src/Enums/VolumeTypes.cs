/*
 * Error holds zero, so a default value is Error. Every member declared after Custom is absent from
 * VolumeOptions, so none of them can be picked from that list.
 */
namespace Belrador.Common.Enums
{
    public enum VolumeTypes
    {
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
    };
}
