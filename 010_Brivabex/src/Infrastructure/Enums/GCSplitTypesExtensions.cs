/*
 * Gives the display text for a GCSplitOption: "Split" or "Splitless", and "Error" for any other
 * value rather than throwing.
 */
namespace Brivabex.Infrastructure.Enums
{
    internal static class GCSplitTypesExtensions
    {
        internal static string GetDisplayName(this GCSplitOption splitType)
        {
            switch (splitType)
            {
                case GCSplitOption.Split:
                    return "Split";
                case GCSplitOption.Splitless:
                    return "Splitless";
                default:
                    return "Error";
            }
        }
    }
}
