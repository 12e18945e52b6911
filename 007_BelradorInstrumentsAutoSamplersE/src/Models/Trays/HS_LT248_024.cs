/*
 * Defines a 24-position layout of 8 columns by 3 rows. It is passed to TrayBase with a point and a
 * true flag, then filled slot by slot in the constructor.
 */
using System.Windows;

namespace Belrador.Instruments.AutoSamplers.E7650.Models.Trays
{
    public class HS_LT248_024 : TrayBase
    {
        public HS_LT248_024() : base(TrayOptions.HS_LT248_024, new Point(0.0, 8.751), true)
        {
            Description = "Long Tray for 250mL Bottles";

            // Every column reuses the Y values -0.161, 2.467 and 5.094, about 2.63 apart. Labels
            // go through one column before moving along X.
            Add(new Position(Tray, "1", 2.94, -0.161));
            Add(new Position(Tray, "2", 2.94, 2.467));
            Add(new Position(Tray, "3", 2.94, 5.094));
            Add(new Position(Tray, "4", 5.46, -0.161));
            Add(new Position(Tray, "5", 5.46, 2.467));
            Add(new Position(Tray, "6", 5.46, 5.094));
            Add(new Position(Tray, "7", 7.98, -0.161));
            Add(new Position(Tray, "8", 7.98, 2.467));
            Add(new Position(Tray, "9", 7.98, 5.094));
            Add(new Position(Tray, "10", 10.49, -0.161));
            Add(new Position(Tray, "11", 10.49, 2.467));
            Add(new Position(Tray, "12", 10.49, 5.094));
            // Column X gaps are not equal: 10.49 to 13.16 is 2.67, while 13.16 to 15.535 is 2.375.
            // Each column's X therefore has to be edited on its own lines.
            Add(new Position(Tray, "13", 13.16, -0.161));
            Add(new Position(Tray, "14", 13.16, 2.467));
            Add(new Position(Tray, "15", 13.16, 5.094));
            Add(new Position(Tray, "16", 15.535, -0.161));
            Add(new Position(Tray, "17", 15.535, 2.467));
            Add(new Position(Tray, "18", 15.535, 5.094));
            Add(new Position(Tray, "19", 18.054, -0.161));
            Add(new Position(Tray, "20", 18.054, 2.467));
            Add(new Position(Tray, "21", 18.054, 5.094));
            Add(new Position(Tray, "22", 20.573, -0.161));
            Add(new Position(Tray, "23", 20.573, 2.467));
            Add(new Position(Tray, "24", 20.573, 5.094));
        }
    }
}
