/*
 * Mutable, serializable record holding the same tray, name and point as Position, but with public
 * setters and no cloning or equality logic.
 */
using Belrador.Instruments.AutoSamplers.E7650.Interfaces;
using System;
using System.Windows;

namespace Belrador.Instruments.AutoSamplers.E7650.Models.Trays
{
    [Serializable]
    public class PositionData : IPosition
    {
        #region Constructors

        /// <summary>
        /// Leaves Tray at None, Name null and Point at (0, 0) until the setters are used.
        /// </summary>
        public PositionData() { }
        public PositionData(TrayOptions tray, string name, Point point)
        {
            Tray = tray;
            Name = name;
            Point = point;
        }

        public PositionData(TrayOptions tray, string name, double x, double y)
        {
            Tray = tray;
            Name = name;
            Point = new Point(x, y);
        }
        #endregion Constructors

        public TrayOptions Tray { get; set; }
        public string Name { get; set; }
        public Point Point { get; set; }
    }
}
