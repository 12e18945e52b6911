/*
 * Defines 18 positions in six groups of three, using the same coordinates as HS_LT280_018 and
 * HS_LT301_018. It differs from them in its tray option, its description and a false third
 * argument to TrayBase.
 */
using System.Windows;

namespace Belrador.Instruments.AutoSamplers.E7650.Models.Trays
{
    public class HS_LT280_018_400 : TrayBase
    {
        public HS_LT280_018_400() : base(TrayOptions.HS_LT280_018_400, new Point(0.0, 8.751), false)
        {
            Description = "Long Tray for 400cc Canisters";
            // dX moves all positions along X together. Position 2, for example, ends at 4.525 +
            // 0.25 = 4.775.
            var dX = 0.25;
            Add(new Position(Tray, "1", 2.89 + dX, -0.153));
            // Each group places its middle slot at Y 2.467 and 1.635 further along X than its two
            // outer slots, which share an X value at Y -0.153 and 5.087.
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
            Add(new Position(Tray, "16", 19.24 + dX, -0.153));
            Add(new Position(Tray, "17", 20.875 + dX, 2.467));
            Add(new Position(Tray, "18", 19.24 + dX, 5.087));
        }
    }
}
