/*
 * Error categories, where Unspecified is zero and so is the default category.
 */
namespace Belrador.Common.Globalization.Dictionaries
{
    public enum BelradorErrorTypes
    {
        Unspecified,
        HeaterSetpoint,
        ValueOutOfRange,
        Communication,
        Configuration,
        Step
    }
}
