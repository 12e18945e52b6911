/*
 * None is zero, so a default value means no unit.
 */
namespace Belrador.Common.Enums
{
    public enum VolumeUnitOfMeasure
    {
        None,
        Milliliters,
        Liters,
        CubicCentimeter
    }
}
