/*
 * None is zero and is not offered in TimeUnitOfMeasureOptions.
 */
namespace Belrador.Common.Enums
{
    public enum TimeUnitOfMeasure
    {
        None,
        Minute,
        Hour,
        Day
    }
}
