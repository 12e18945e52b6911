/*
 * Names and classifies rotary inlet types. GetInstrumentName gives a short instrument name and
 * returns "Disabled" for SingleCan or any unlisted type. GetDisplayNameFromInletType does handle
 * SingleCan, but returns "Error" for anything unlisted. The Is… predicates group types into towers
 * (E7016CA2, E7016D) and 32-port types (E7032, E7032D). ConfigurationItem's flags are built from
 * these predicates.
 */
namespace Belrador.Instruments.AutoSamplers.Rotary.Enums
{
    public static class RotaryInletTypeExtensions
    {
        public static string GetInstrumentName(this RotaryInletTypes inletValue)
        {
            switch (inletValue)
            {
                // E7016CA2 gives "E7016", with the letter, while the other types give bare
                // numbers.
                case RotaryInletTypes.E7016CA2:
                    return "E7016";
                case RotaryInletTypes.E7016D:
                    return "7016D";
                case RotaryInletTypes.E7032:
                    return "7032";
                case RotaryInletTypes.E7032D:
                    return "7032D";
                default:
                    return "Disabled";
            } 
        }

        public static string GetDisplayNameFromInletType(this RotaryInletTypes inletValue)
        {
            switch (inletValue)
            {
                case RotaryInletTypes.SingleCan:
                    return "Single Can";
                case RotaryInletTypes.E7016CA2:
                    return "7016CA-2";
                case RotaryInletTypes.E7016D:
                    return "7016D";
                case RotaryInletTypes.E7032:
                    return "7032";
                case RotaryInletTypes.E7032D:
                    return "7032D";
                default: 
                    return "Error";
            }
        }

        public static bool Is7016CA2(this RotaryInletTypes inletValue) =>  inletValue == RotaryInletTypes.E7016CA2 ? true : false;
        /// <summary>
        /// SingleCan is neither a tower nor a 7032 type, so it returns false. Each of the other
        /// four listed types returns true.
        /// </summary>
        public static bool IsTowerOrAny7032(this RotaryInletTypes inletValue) => IsTower(inletValue) ? true : IsAny7032(inletValue) ? true : false;
        public static bool Is7016D(this RotaryInletTypes inletValue) => inletValue == RotaryInletTypes.E7016D ? true : false;
        public static bool Is7032(this RotaryInletTypes inletValue) => inletValue == RotaryInletTypes.E7032 ? true : false;
        /// <summary>
        /// True only for E7032 and E7032D.
        /// </summary>
        public static bool IsAny7032(this RotaryInletTypes inletValue) => Is7032(inletValue) == true ? true : Is7032D(inletValue) == true ? true : false;
        public static bool Is7032D(this RotaryInletTypes inletValue) => inletValue == RotaryInletTypes.E7032D ? true : false;
        /// <summary>
        /// True only for E7016D and E7016CA2.
        /// </summary>
        public static bool IsTower(this RotaryInletTypes inletValue) => Is7016D(inletValue) == true ? true : Is7016CA2(inletValue) == true ? true : false;
    }
}
