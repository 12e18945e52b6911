/*
 * Turns a pressure unit into text for display. GetDisplayName gives the full name with its symbol.
 * GetUnitAbbreviation adds an absolute or gauge marker to the symbol, and the caller chooses the
 * marker through isGauge. Unknown values give "None" from both methods.
 */
using Belrador.Common.Enums;

namespace Belrador.Common.Extensions
{
    public static class PressureUnitOfMeasureExtensions
    {
        /// <summary>
        /// Gets the display name associated with the enum
        /// </summary>
        /// <param name="value"></param>
        /// <returns>the display name</returns>
        public static string GetDisplayName(this PressureUnitOfMeasure value)
        {
            switch (value)
            {
                case PressureUnitOfMeasure.Psi:
                    return "Pounds/Square Inch (psi)";

                case PressureUnitOfMeasure.InHg:
                    return "Inches Mercury (inHg)";

                case PressureUnitOfMeasure.MmHg:
                    return "mm Mercury (mmHg)";

                case PressureUnitOfMeasure.KPa:
                    return "KiloPascal (kPa)";

                case PressureUnitOfMeasure.Millibar:
                    return "Millibar (mbar)";

                case PressureUnitOfMeasure.Torr:
                    return "Torr (torr)";

                default:
                    return "None";
            }
        }

        /// <summary>
        /// Gauge readings get "g" and absolute readings get "a" (the default). Psi takes the bare
        /// letter, so Psi with isGauge true gives "psig". Every other unit takes the letter in
        /// parentheses, so KPa with isGauge false gives "kPa(a)".
        /// </summary>
        public static string GetUnitAbbreviation(this PressureUnitOfMeasure value, bool isGauge = false)
        {
            string tag = "(a)";
            string tagPsi = "a";
            if (isGauge)
            {
                tag = "(g)";
                tagPsi = "g";
            }

            switch (value)
            {
                case PressureUnitOfMeasure.Psi:
                    return "psi" + tagPsi;

                case PressureUnitOfMeasure.InHg:
                    return "inHg" + tag;

                case PressureUnitOfMeasure.MmHg:
                    return "mmHg" + tag;

                case PressureUnitOfMeasure.KPa:
                    return "kPa" + tag;

                case PressureUnitOfMeasure.Millibar:
                    return "mbar" + tag;

                case PressureUnitOfMeasure.Torr:
                    return "torr" + tag;

                // Here the suffix is not added, so an unknown unit gives exactly "None", whatever
                // isGauge is.
                default:
                    return "None";
            }
        }
    }

}
