/*
 * Lists the oven options; Standard and Mixing count as an installed oven.
 */
namespace Belrador.Instruments.AutoSamplers.E7650.Enums {

    public enum OvenTypes {
        Disabled,
        Standard,
        Mixing,
    }
}
