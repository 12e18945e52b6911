/*
 * Lists every tray layout and fixed position group that can be selected, and gives each a display
 * label. Positions.GetTray turns each member into a layout. Position.DisplayName resolves to the
 * extension class here, not to the same-named class in the Enums namespace, whose labels for the
 * fixed groups are singular.
 */
namespace Belrador.Instruments.AutoSamplers.E7650.Models.Trays
{
    /// <summary>
    /// Members take consecutive integer values from None = 0 in declaration order. Inserting or
    /// reordering members therefore changes the number behind existing names, and
    /// default(TrayOptions) is None.
    /// </summary>
    public enum TrayOptions
    {
        None,
        HS_LT115_086,
        HS_LT119_086,
        HS_LT158_053,
        HS_LT197_040,
        HS_LT248_024,
        HS_LT280_018,
        HS_LT280_018_400,
        HS_LT301_018,
        HS_LT384_010,
        HS_LT407_010,
        HS_LT900_006,
        HS_LTTB_016,
        HS_LTTB_020,
        HS_ST115_050,
        HS_ST119_050,
        HS_ST158_032,
        HS_ST197_024,
        HS_ST248_015,
        HS_ST280_011,
        HS_ST301_011,
        HS_ST384_006,
        HS_ST407_006,
        HS_ELT384_012,
        HS_ELT403_012,
        HS_ELT282_021,
        /// <summary>
        /// These four are position groups rather than trays; Initialize, SetIsFixedCEnabled,
        /// SetIsFixedDEnabled and SetOvenPositions add them without an A or B prefix.
        /// </summary>
        FixedPositions,
        FixedCPositions,
        FixedDPositions,
        FixedOvenPositions
    }

    public static class TrayOptionsExtensions
    {
        public static string GetDisplayName(this TrayOptions tray)
        {
            switch (tray)
            {
                case TrayOptions.None: return "None";
                // Tray models return exactly their member name, the same text Enum.ToString would
                // give.
                case TrayOptions.HS_LT115_086: return "HS_LT115_086";
                case TrayOptions.HS_LT119_086: return "HS_LT119_086";
                case TrayOptions.HS_LT158_053: return "HS_LT158_053";
                case TrayOptions.HS_LT197_040: return "HS_LT197_040";
                case TrayOptions.HS_LT248_024: return "HS_LT248_024";
                case TrayOptions.HS_LT280_018: return "HS_LT280_018";
                case TrayOptions.HS_LT280_018_400: return "HS_LT280_018_400";
                case TrayOptions.HS_LT301_018: return "HS_LT301_018";
                case TrayOptions.HS_LT384_010: return "HS_LT384_010";
                case TrayOptions.HS_LT407_010: return "HS_LT407_010";
                case TrayOptions.HS_LT900_006: return "HS_LT900_006";
                case TrayOptions.HS_LTTB_016: return "HS_LTTB_016";
                case TrayOptions.HS_LTTB_020: return "HS_LTTB_020";
                case TrayOptions.HS_ST115_050: return "HS_ST115_050";
                case TrayOptions.HS_ST119_050: return "HS_ST119_050";
                case TrayOptions.HS_ST158_032: return "HS_ST158_032";
                case TrayOptions.HS_ST197_024: return "HS_ST197_024";
                case TrayOptions.HS_ST248_015: return "HS_ST248_015";
                case TrayOptions.HS_ST280_011: return "HS_ST280_011";
                case TrayOptions.HS_ST301_011: return "HS_ST301_011";
                case TrayOptions.HS_ST384_006: return "HS_ST384_006";
                case TrayOptions.HS_ST407_006: return "HS_ST407_006";
                case TrayOptions.HS_ELT384_012: return "HS_ELT384_012";
                case TrayOptions.HS_ELT403_012: return "HS_ELT403_012";
                case TrayOptions.HS_ELT282_021: return "HS_ELT282_021";
                // Only the fixed groups get spaced, plural labels.
                case TrayOptions.FixedCPositions: return "Fixed C Positions";
                case TrayOptions.FixedDPositions: return "Fixed D Positions";
                case TrayOptions.FixedOvenPositions: return "Fixed Oven Positions";
                case TrayOptions.FixedPositions: return "Fixed Positions";
                // Values outside the declared members fall through to an empty string.
                default: return "";

            }
        }
    }
}
