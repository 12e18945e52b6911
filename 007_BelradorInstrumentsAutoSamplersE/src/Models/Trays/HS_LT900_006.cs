/*
 * Defines six positions in three pairs, with X stepping 9.075, and passes the point (0.0, 9.1) and
 * a false flag to TrayBase.
 */
using System.Windows;

namespace Belrador.Instruments.AutoSamplers.E7650.Models.Trays
{
    public class HS_LT900_006 : TrayBase
    {
        public HS_LT900_006() : base(TrayOptions.HS_LT900_006, new Point(0.0, 9.1), false)
        {
            Description = "Long Tray for 6L Canisters";

            Add(new Position(Tray, "1", 4.595, 2.278));
            // Even labels take their Y from the base-class Offset.Y, which is read after the base
            // constructor has run. Their Y therefore follows that value, while odd labels stay at
            // 2.278.
            Add(new Position(Tray, "2", 4.595, 2.278 + Offset.Y));
            Add(new Position(Tray, "3", 13.670, 2.278));
            Add(new Position(Tray, "4", 13.670, 2.278 + Offset.Y));
            Add(new Position(Tray, "5", 22.745, 2.278));
            Add(new Position(Tray, "6", 22.745, 2.278 + Offset.Y));
        }
    }
}
