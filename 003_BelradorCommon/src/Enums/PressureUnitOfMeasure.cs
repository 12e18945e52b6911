/*
 * None is zero, and KPa precedes Millibar here, unlike the option list.
 */
namespace Belrador.Common.Enums
{
    public enum PressureUnitOfMeasure
    {
        None,
        Psi,
        InHg,
        MmHg,
        KPa,
        Millibar,
        Torr
    }
}
