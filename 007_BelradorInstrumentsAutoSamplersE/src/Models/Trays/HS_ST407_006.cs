/*
 * Builds a six-position tray with the same 3-by-2 grid and 4.170 pitch as HS_ST384_006, but it is
 * not flagged as glass.
 */
using System.Windows;

namespace Belrador.Instruments.AutoSamplers.E7650.Models.Trays
{
    public class HS_ST407_006 : TrayBase
    {
        /// <summary>
        /// The false flag is the only difference from HS_ST384_006; Positions copies it into the
        /// slot's glass-container property.
        /// </summary>
        public HS_ST407_006()
            : base(TrayOptions.HS_ST407_006, new Point(0, 8.751), false)
        {
            Description = "Long Tray for 1-1.4L Minicans";
            Add(new Position(Tray, "1", 3.748, 0.381));
            Add(new Position(Tray, "2", 3.748, 4.551));
            Add(new Position(Tray, "3", 7.918, 0.381));
            Add(new Position(Tray, "4", 7.918, 4.551));
            Add(new Position(Tray, "5", 12.088, 0.381));
            Add(new Position(Tray, "6", 12.088, 4.551));
        }
    }
}
