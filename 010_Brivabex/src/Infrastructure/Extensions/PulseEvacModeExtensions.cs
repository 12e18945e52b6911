/*
 * Display text and state tests for PulseEvacMode. GetDisplayName and IsEnabled both treat any
 * value outside Off, Mode1 and Mode2 as off, so an unlisted value shows "Off" and reports
 * disabled.
 */
using Brivabex.Infrastructure.Enums;

namespace Brivabex.Infrastructure.Extensions
{
    public static class PulseEvacModeExtensions
    {
        public static string GetDisplayName(this PulseEvacMode pulseEvacMode)
        {
            switch (pulseEvacMode)
            {
                case PulseEvacMode.Off:
                    return "Off";
                case PulseEvacMode.Mode1:
                    return "Mode 1";
                case PulseEvacMode.Mode2:
                    return "Mode 2";
                // An unknown value displays like Off instead of throwing.
                default:
                    return "Off";
            }
        }

        public static bool IsMode1(this PulseEvacMode pulseEvacMode)
        {
            if (pulseEvacMode == PulseEvacMode.Mode1)
                return true;
            else
                return false;
        }
        
        public static bool IsMode2(this PulseEvacMode pulseEvacMode)
        {
            if (pulseEvacMode == PulseEvacMode.Mode2)
                return true;
            else
                return false;
        }

        /// <summary>
        /// True exactly when IsMode1 or IsMode2 would be true. Off and any unlisted value give
        /// false.
        /// </summary>
        public static bool IsEnabled(this PulseEvacMode pulseEvacMode)
        {
            switch (pulseEvacMode)
            {
                case PulseEvacMode.Mode1:
                case PulseEvacMode.Mode2:
                    return true;
                case PulseEvacMode.Off:
                    return false;
                default:
                    return false;
            }
        }
    }
}
