/*
 * Extension methods on InletTypes: display names, direct checks for 7410, 7650 and single can, and
 * rotary checks. The rotary checks (7016D, 7032, 7032D, tower) first map the value onto
 * RotaryInletTypes through ConvertToRotaryInletTypes. They then call that enum's own extension
 * methods, so they see a real rotary value only for the four inlet types that have a rotary
 * counterpart.
 */
using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Brivabex.Infrastructure.Enums;
using System;

namespace Brivabex.Infrastructure.Extensions
{
    public static class InletTypesExtensions
    {
        public static string GetDisplayName(this InletTypes inletValue)
        {
            switch (inletValue)
            {
                case InletTypes.SingleCan:
                    return "Single Can";
                case InletTypes.E7016CA2:
                    return "7016CA-2";
                case InletTypes.E7016D:
                    return "7016D";
                case InletTypes.E7032:
                    return "7032";
                case InletTypes.E7032D:
                    return "7032D";
                case InletTypes.E7650:
                    return "7650";
                case InletTypes.E7410:
                    return "7410";
                default:
                    // Any inlet type not listed, such as Error, shows as the "--Select--" prompt.
                    return "--Select--";
            }
        }

        public static bool Is7410(this InletTypes inletValue)
        {
            if (inletValue == InletTypes.E7410)
                return true;
            else
                return false;
        }

        public static bool Is7650(this InletTypes inletValue)
        {
            if (inletValue == InletTypes.E7650)
                return true;
            else
                return false;
        }

        public static bool Is7016D(this InletTypes inletValue)
        {
            return ConvertToRotaryInletTypes(inletValue).Is7016D();
        }

        public static bool Is7032(this InletTypes inletValue)
        {
            return ConvertToRotaryInletTypes(inletValue).Is7032();
        }

        public static bool Is7032D(this InletTypes inletValue)
        {
            return ConvertToRotaryInletTypes(inletValue).Is7032D();
        }

        /// <summary>
        /// Only E7016CA2, E7016D, E7032 and E7032D have rotary counterparts. SingleCan, E7650,
        /// E7410 and all others become RotaryInletTypes.Error, so the rotary checks see Error for
        /// them.
        /// </summary>
        public static RotaryInletTypes ConvertToRotaryInletTypes(this InletTypes inletValue)
        {
            switch (inletValue)
            {
                case InletTypes.E7016CA2:
                    return RotaryInletTypes.E7016CA2;
                case InletTypes.E7016D:
                    return RotaryInletTypes.E7016D;
                case InletTypes.E7032:
                    return RotaryInletTypes.E7032;
                case InletTypes.E7032D:
                    return RotaryInletTypes.E7032D;
                default:
                    return RotaryInletTypes.Error;
            }
        }

        public static bool IsTower(this InletTypes inletValue)
        {
            return ConvertToRotaryInletTypes(inletValue).IsTower();
        }

        /// <summary>
        /// Gives the same answer as IsATowerOrAny7032: an inlet counts as a rotary autosampler
        /// exactly when it is a tower, 7032 or 7032D.
        /// </summary>
        public static bool IsRotaryAutoSampler(this InletTypes inlet)
        {
            if (IsATowerOrAny7032(inlet))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Checks tower first, then 7032, then 7032D, and stops at the first match. Each check
        /// converts the value to RotaryInletTypes again.
        /// </summary>
        public static bool IsATowerOrAny7032(this InletTypes inletValue)
        {
            if (IsTower(inletValue))
                return true;
            else if (Is7032(inletValue))
                return true;
            else if (Is7032D(inletValue))
                return true;

            return false;
        }

        internal static bool IsSingleCan(this InletTypes inletTypes)
        {
            return inletTypes.Equals(InletTypes.SingleCan);
        }

    }

}
