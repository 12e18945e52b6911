/*
 * Builds an 11-position glass tray whose positions 1 to 10 share the staggered layout and 0.25 X
 * offset of HS_ST280_011.
 */
using System.Windows;

namespace Belrador.Instruments.AutoSamplers.E7650.Models.Trays
{
    public class HS_ST301_011 : TrayBase
    {
        public HS_ST301_011()
            : base(TrayOptions.HS_ST301_011, new Point(0, 8.751), true)
        {
            Description = "Short Tray for 500mL Bottles";

            //x offset adds to all x values
            double xOffset = 0.25;

            // Outer-row columns step by 3.27, and middle positions sit at their midpoints, for
            // example 4.525 between 2.89 and 6.16.
            Add(new Position(Tray, "1", 2.89 + xOffset, -0.153));
            Add(new Position(Tray, "2", 4.525 + xOffset, 2.467));
            Add(new Position(Tray, "3", 2.89 + xOffset, 5.087));
            Add(new Position(Tray, "4", 6.16 + xOffset, -0.153));
            Add(new Position(Tray, "5", 7.795 + xOffset, 2.467));
            Add(new Position(Tray, "6", 6.16 + xOffset, 5.087));
            Add(new Position(Tray, "7", 9.43 + xOffset, -0.153));
            Add(new Position(Tray, "8", 11.065 + xOffset, 2.467));
            Add(new Position(Tray, "9", 9.43 + xOffset, 5.087));
            Add(new Position(Tray, "10", 12.7 + xOffset, -0.153));
            // Unlike HS_ST280_011, the eleventh position continues the middle row at Y 2.467,
            // reaching X 14.335 + 0.25 = 14.585.
            Add(new Position(Tray, "11", 14.335 + xOffset, 2.467));
        }
    }
}
