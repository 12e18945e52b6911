/*
 * Gives a singular label for each of the three fixed position groups, called as an extension on a
 * TrayOptions value.
 */
using Belrador.Instruments.AutoSamplers.E7650.Models.Trays;
using System;

namespace Belrador.Instruments.AutoSamplers.E7650.Enums
{
    public static class TrayOptionsExtensions
    {
        public static string GetDisplayName(this TrayOptions trayOptions)
        {
            switch (trayOptions)
            {
                case TrayOptions.FixedCPositions:
                    return "Fixed C Position";
                case TrayOptions.FixedDPositions:
                    return "Fixed D Position";
                case TrayOptions.FixedOvenPositions:
                    return "Fixed Oven Position";
                // Every other value, tray models and None included, maps to an empty string.
                default:
                    return String.Empty;
            }
        }
    }
}
