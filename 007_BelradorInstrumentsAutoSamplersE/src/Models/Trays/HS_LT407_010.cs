/*
 * Defines 10 positions with the same 5 by 2 coordinates as HS_LT384_010, but with its own tray
 * option and a false third argument to TrayBase.
 */
using System.Windows;

namespace Belrador.Instruments.AutoSamplers.E7650.Models.Trays
{
    public class HS_LT407_010 : TrayBase
    {
        public HS_LT407_010() : base(TrayOptions.HS_LT407_010, new Point(0.0, 8.751), false)
        {
            Description = "Long Tray for 1-1.4L Minicans";
            // Odd labels take Y 0.381 and even labels take Y 4.551, with X rising 4.17 per pair.
            // For example, position 9 sits at 3.748 + 4 × 4.17 = 20.428.
            Add(new Position(Tray, "1", 3.748, 0.381));
            Add(new Position(Tray, "2", 3.748, 4.551));
            Add(new Position(Tray, "3", 7.918, 0.381));
            Add(new Position(Tray, "4", 7.918, 4.551));
            Add(new Position(Tray, "5", 12.088, 0.381));
            Add(new Position(Tray, "6", 12.088, 4.551));
            Add(new Position(Tray, "7", 16.258, 0.381));
            Add(new Position(Tray, "8", 16.258, 4.551));
            Add(new Position(Tray, "9", 20.428, 0.381));
            Add(new Position(Tray, "10", 20.428, 4.551));
        }
    }
}
