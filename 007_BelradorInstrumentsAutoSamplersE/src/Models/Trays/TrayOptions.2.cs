/*
 * Lists the tray layouts an autosampler tray can hold, stored as one byte each;
 * IConfiguration.TrayA, IConfiguration.TrayB and IPosition.Tray all use these values.
 */
namespace Belrador.Instruments.AutoSamplers.E7650.Models.Trays
{
    /// <summary>
    /// Enum defines the options for trays available for the AutoSampler
    /// </summary>
    public enum TrayOptions : byte
    {
        /// <summary>
        /// None is 0, the default for an unset field. The later members take implicit values
        /// counting up from it, so inserting or reordering one renumbers every member after it.
        /// </summary>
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
        FixedCPositions,
        FixedDPositions,
        FixedOvenPositions,
        FixedPositions,
    }
}
