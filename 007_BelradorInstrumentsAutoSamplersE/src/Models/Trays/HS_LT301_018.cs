/*
 * Defines 18 positions for the HS_LT301_018 option with a true flag. All coordinates are set in
 * the constructor and match the values of the two HS_LT280_018 layouts.
 */
using System.Windows;

namespace Belrador.Instruments.AutoSamplers.E7650.Models.Trays
{
    public class HS_LT301_018 : TrayBase
    {
        public HS_LT301_018() : base(TrayOptions.HS_LT301_018, new Point(0.0, 8.751), true)
        {
            Description = "Long Tray for 500mL Bottles";
            // Shifts all 18 X values by 0.25 at once. Position 18, for example, ends at 19.24 +
            // 0.25 = 19.49.
            var dX = 0.25;
            Add(new Position(Tray, "1", 2.89 + dX, -0.153));
            Add(new Position(Tray, "2", 4.525 + dX, 2.467));
            Add(new Position(Tray, "3", 2.89 + dX, 5.087));
            Add(new Position(Tray, "4", 6.16 + dX, -0.153));
            Add(new Position(Tray, "5", 7.795 + dX, 2.467));
            Add(new Position(Tray, "6", 6.16 + dX, 5.087));
            Add(new Position(Tray, "7", 9.43 + dX, -0.153));
            Add(new Position(Tray, "8", 11.065 + dX, 2.467));
            Add(new Position(Tray, "9", 9.43 + dX, 5.087));
            Add(new Position(Tray, "10", 12.7 + dX, -0.153));
            Add(new Position(Tray, "11", 14.335 + dX, 2.467));
            Add(new Position(Tray, "12", 12.7 + dX, 5.087));
            Add(new Position(Tray, "13", 15.97 + dX, -0.153));
            Add(new Position(Tray, "14", 17.606 + dX, 2.467));
            Add(new Position(Tray, "15", 15.97 + dX, 5.087));
            // The last group starts at X 19.24, which is five 3.27 steps after 2.89, giving six
            // groups of three for 18 positions in all.
            Add(new Position(Tray, "16", 19.24 + dX, -0.153));
            Add(new Position(Tray, "17", 20.875 + dX, 2.467));
            Add(new Position(Tray, "18", 19.24 + dX, 5.087));
        }
    }
}
