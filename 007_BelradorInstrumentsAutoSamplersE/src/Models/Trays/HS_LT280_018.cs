/*
 * Defines 18 positions in six groups of three. They are sent to TrayBase with a point and a true
 * flag and built once in the constructor.
 */
using System.Windows;

namespace Belrador.Instruments.AutoSamplers.E7650.Models.Trays
{
    public class HS_LT280_018 : TrayBase
    {
        public HS_LT280_018() : base(TrayOptions.HS_LT280_018, new Point(0.0, 8.751), true)
        {
            Description = "Long Tray for 500mL Vial/450cc Canisters";
            // dX is added to every X below, so changing it shifts all 18 positions along X
            // together while Y stays fixed. With 0.25, position 1 lands at 2.89 + 0.25 = 3.14.
            var dX = 0.25;
            Add(new Position(Tray, "1", 2.89 + dX, -0.153));
            // The middle slot of each group, at Y 2.467, sits 1.635 further along X than the outer
            // two at -0.153 and 5.087. This makes a zigzag, and groups repeat every 3.27 in X.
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
