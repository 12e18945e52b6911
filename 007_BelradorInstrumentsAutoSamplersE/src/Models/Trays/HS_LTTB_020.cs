/*
 * Defines 20 positions in one row and passes the point (0.0, 8.7) and a false flag to TrayBase.
 */
using System.Windows;

namespace Belrador.Instruments.AutoSamplers.E7650.Models.Trays
{
    public class HS_LTTB_020 : TrayBase
    {
        public HS_LTTB_020() : base(TrayOptions.HS_LTTB_020, new Point(0.0, 8.7), false)
        {
            Description = "Long Tray for Tedlar Bags";
            // dY is added to both X and Y below, not only to Y, so changing it moves every
            // position diagonally. With 0.05, the row sits at Y 4.05.
            var dY = 0.05;
            // Position n lands at X = 0.75 + n, so n = 1 is at 1.75 and n = 20 is at 20.75, with
            // one unit between neighbours.
            Add(new Position(Tray, "1", 1.7 + dY, 4.0 + dY));
            Add(new Position(Tray, "2", 2.7 + dY, 4.0 + dY));
            Add(new Position(Tray, "3", 3.7 + dY, 4.0 + dY));
            Add(new Position(Tray, "4", 4.7 + dY, 4.0 + dY));
            Add(new Position(Tray, "5", 5.7 + dY, 4.0 + dY));
            Add(new Position(Tray, "6", 6.7 + dY, 4.0 + dY));
            Add(new Position(Tray, "7", 7.7 + dY, 4.0 + dY));
            Add(new Position(Tray, "8", 8.7 + dY, 4.0 + dY));
            Add(new Position(Tray, "9", 9.7 + dY, 4.0 + dY));
            Add(new Position(Tray, "10", 10.7 + dY, 4.0 + dY));
            Add(new Position(Tray, "11", 11.7 + dY, 4.0 + dY));
            Add(new Position(Tray, "12", 12.7 + dY, 4.0 + dY));
            Add(new Position(Tray, "13", 13.7 + dY, 4.0 + dY));
            Add(new Position(Tray, "14", 14.7 + dY, 4.0 + dY));
            Add(new Position(Tray, "15", 15.7 + dY, 4.0 + dY));
            Add(new Position(Tray, "16", 16.7 + dY, 4.0 + dY));
            Add(new Position(Tray, "17", 17.7 + dY, 4.0 + dY));
            Add(new Position(Tray, "18", 18.7 + dY, 4.0 + dY));
            Add(new Position(Tray, "19", 19.7 + dY, 4.0 + dY));
            Add(new Position(Tray, "20", 20.7 + dY, 4.0 + dY));
        }
    }
}
