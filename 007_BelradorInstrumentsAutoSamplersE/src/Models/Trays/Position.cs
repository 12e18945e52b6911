/*
 * Immutable named point on a tray. The Clone overloads make renamed or shifted copies, which
 * Positions uses to place tray layouts into slot A or B.
 */
using Belrador.Instruments.AutoSamplers.E7650.Interfaces;
using System;
using System.Windows;

namespace Belrador.Instruments.AutoSamplers.E7650.Models.Trays
{
    public class Position : IPosition, IEquatable<Position>
    {
        public Position(TrayOptions tray, string name, Point p)
        {
            Tray = tray;
            Name = name;
            Point = p;
        }

        public Position(TrayOptions tray, string name, double x, double y)
        {
            Tray = tray;
            Name = name;
            Point = new Point(x, y);
        }

        public string Name { get; private set; }
        
        /// <summary>
        /// Label of the owning tray, taken from the extension in this namespace, not a label for
        /// the position itself.
        /// </summary>
        public string DisplayName
        {
            get { return Tray.GetDisplayName(); }
        }

        public Point Point { get; private set; }

        public TrayOptions Tray { get; private set; }

        public Position Clone() { return new Position(Tray, Name, Point); }

        /// <summary>
        /// Example: prefix "A" on position "3" yields "A3" at the same point.
        /// </summary>
        public Position Clone(string addedNamePrefix) { return new Position(Tray, string.Format("{0}{1}", addedNamePrefix, Name), Point); }

        public Position Clone(string addedNamePrefix, Point addOffset)
        {
            // Point is a struct, so Offset shifts only this local copy and the source keeps its
            // coordinates.
            Point p = Point;
            p.Offset(addOffset.X, addOffset.Y);
            return new Position(Tray, string.Format("{0}{1}", addedNamePrefix, Name), p);
        }

        /// <summary>
        /// Coordinates are ignored, so positions with the same name and tray count as equal even at
        /// different points.
        /// </summary>
        public bool Equals(Position other)
        {
            if (Name == other.Name && Tray == other.Tray) return true;
            return false;
        }

        public override string ToString() { return Name; }
    }
}
