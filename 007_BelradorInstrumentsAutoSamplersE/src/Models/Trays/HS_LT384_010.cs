/*
 * Defines 10 positions on a 5 by 2 grid, passed to TrayBase with a true flag and all added in the
 * constructor.
 */
using System.Windows;

namespace Belrador.Instruments.AutoSamplers.E7650.Models.Trays
{
    public class HS_LT384_010 : TrayBase
    {
        public HS_LT384_010() : base(TrayOptions.HS_LT384_010, new Point(0.0, 8.751), true)
        {
            Description = "Long Tray for 1L Vial/Bottles";
            // Both X and Y step by 4.17, from 3.748 to 7.918 along X and from 0.381 to 4.551 along
            // Y. Labels alternate between the two Y values.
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
