/*
 * Builds a 15-position glass tray of five X columns with three Y positions each, numbered column
 * by column. Positions applies the (0, 8.751) offset only to slot B copies.
 */
using System.Windows;

namespace Belrador.Instruments.AutoSamplers.E7650.Models.Trays
{
    public class HS_ST248_015 : TrayBase
    {
        public HS_ST248_015()
            : base(TrayOptions.HS_ST248_015, new Point(0, 8.751), true)
        {
            Description = "Short Tray for 250mL Bottles";
            // Column spacing is not uniform: 2.520, 2.520, 2.510 and then 2.670 to the last
            // column, while the Y steps stay near 2.627.
            Add(new Position(Tray, "1", 2.940, -0.161));
            Add(new Position(Tray, "2", 2.940, 2.467));
            Add(new Position(Tray, "3", 2.940, 5.094));
            Add(new Position(Tray, "4", 5.460, -0.161));
            Add(new Position(Tray, "5", 5.460, 2.467));
            Add(new Position(Tray, "6", 5.460, 5.094));
            Add(new Position(Tray, "7", 7.980, -0.161));
            Add(new Position(Tray, "8", 7.980, 2.467));
            Add(new Position(Tray, "9", 7.980, 5.094));
            Add(new Position(Tray, "10", 10.490, -0.161));
            Add(new Position(Tray, "11", 10.490, 2.467));
            Add(new Position(Tray, "12", 10.490, 5.094));
            Add(new Position(Tray, "13", 13.160, -0.161));
            Add(new Position(Tray, "14", 13.160, 2.467));
            Add(new Position(Tray, "15", 13.160, 5.094));
        }
    }
}
