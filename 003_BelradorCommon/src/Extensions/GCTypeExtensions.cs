using Belrador.Common.Enums;
using Belrador.Common.Functions.Converters;

namespace Belrador.Common.Extensions
{
    public static class GCTypeExtensions
    {
        /// <summary>
        /// Delegates to GCTypeConverter, so mapping behaviour lives in the converter.
        /// </summary>
        public static ContactType GetContactType(this GCType value)
        {
            return GCTypeConverter.ConvertToContactType(value);
        }

        /// <summary>
        /// Gets the display name associated with the enum
        /// </summary>
        /// <returns>the display name</returns>
        public static string GetDisplayName(this GCType value)
        {
            return GCTypeConverter.ConvertToDisplayString(value);
        }
    }

}
