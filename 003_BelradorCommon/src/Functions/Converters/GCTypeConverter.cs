/*
 * Translates GCType values into an open or closed ContactType and into a readable label; both
 * switches fall back to what Unknown gives for values they do not list.
 */
using Belrador.Common.Enums;

namespace Belrador.Common.Functions.Converters
{
    static class GCTypeConverter
    {
        /// <summary>
        /// Converts the GC type to <see cref="ContactType"/>.
        /// </summary>
        internal static ContactType ConvertToContactType(GCType value)
        {
            switch (value)
            {
                // Unknown, Agilent, Shimadzu, Thermo and Open map to Open.
                case GCType.Unknown:
                case GCType.Agilent:
                case GCType.Shimadzu:
                case GCType.Thermo:
                case GCType.Open:
                    return ContactType.Open;
                // Agilent5890, ThermoGCUltra, Varian and Closed map to Closed, so Agilent and
                // Agilent5890 land on opposite sides.
                case GCType.Agilent5890:
                case GCType.ThermoGCUltra:
                case GCType.Varian:
                case GCType.Closed:
                    return ContactType.Closed;
                // Any unlisted value, including a number cast to GCType, is treated as Open,
                // matching Unknown.
                default:
                    return ContactType.Open;
            }
        }

        /// <summary>
        /// Converts the GC type to a user readable value.
        /// </summary>
        internal static string ConvertToDisplayString(GCType value)
        {
            // Labels spell out model numbers where the enum name is short; for example, Agilent
            // shows as "Agilent 6890+" and Thermo as "Thermo TRACE 1310".
            switch (value)
            {
                case GCType.Unknown:
                    return "Unknown";
                case GCType.Agilent5890:
                    return "Agilent 5890";
                case GCType.Agilent:
                    return "Agilent 6890+";
                case GCType.Shimadzu:
                    return "Shimadzu";
                case GCType.Thermo:
                    return "Thermo TRACE 1310";
                case GCType.ThermoGCUltra:
                    return "Thermo GC-Ultra";
                case GCType.Varian:
                    return "Varian";
                case GCType.Open:
                    return "Open";
                case GCType.Closed:
                    return "Closed";
                // Unlisted values read "Unknown".
                default:
                    return "Unknown";
            }
        }
    }
}
