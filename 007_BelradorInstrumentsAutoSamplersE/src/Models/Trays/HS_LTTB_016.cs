/*
 * Defines 16 positions in two rows of eight. They are sent to TrayBase with a false flag and built
 * in the constructor.
 */
using System.Windows;

namespace Belrador.Instruments.AutoSamplers.E7650.Models.Trays
{
    public class HS_LTTB_016 : TrayBase
    {
        public HS_LTTB_016() : base(TrayOptions.HS_LTTB_016, new Point(0.0, 8.751), false)
        {
            Description = "Long Tray Tedlar Bags (16P)";
            // dY is added to every Y. At 0.0 it leaves the values unchanged, but it gives one
            // place to shift both rows at once.
            var dY = 0.0;
            Add(new Position(Tray, "1", 2.005, 2.593 + dY));
            Add(new Position(Tray, "2", 4.975, 2.593 + dY));
            Add(new Position(Tray, "3", 7.945, 2.593 + dY));
            Add(new Position(Tray, "4", 10.915, 2.593 + dY));
            Add(new Position(Tray, "5", 13.885, 2.593 + dY));
            Add(new Position(Tray, "6", 16.855, 2.593 + dY));
            Add(new Position(Tray, "7", 19.825, 2.593 + dY));
            Add(new Position(Tray, "8", 22.795, 2.593 + dY));
            // Labels 9 to 16 repeat the X values of labels 1 to 8 (2.005 plus 2.97 per step) in a
            // second row. That row is at Y 11.593, 9.0 past the first row's 2.593.
            Add(new Position(Tray, "9", 2.005, 11.593 + dY));
            Add(new Position(Tray, "10", 4.975, 11.593 + dY));
            Add(new Position(Tray, "11", 7.945, 11.593 + dY));
            Add(new Position(Tray, "12", 10.915, 11.593 + dY));
            Add(new Position(Tray, "13", 13.885, 11.593 + dY));
            Add(new Position(Tray, "14", 16.855, 11.593 + dY));
            Add(new Position(Tray, "15", 19.825, 11.593 + dY));
            Add(new Position(Tray, "16", 22.795, 11.593 + dY));
        }
    }
}
