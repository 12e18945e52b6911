/*
 * Backfill choices; Error has value 0, so it is the enum's default value.
 */
namespace Brivabex.Infrastructure.Enums
{
    public enum BackFillPressurize
    { Error, None, N2, InternalStandards }
}
