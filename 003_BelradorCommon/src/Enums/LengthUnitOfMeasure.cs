/*
 * None is zero and is not offered in LengthUnitOfMeasureOptions.
 */
namespace Belrador.Common.Enums
{
    public enum LengthUnitOfMeasure
    {
        None,
        Foot,
        Meter
    }
}
