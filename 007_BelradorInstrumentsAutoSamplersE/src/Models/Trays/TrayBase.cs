/*
 * Base collection for tray layouts. It holds a tray value, an offset that Positions adds to slot B
 * copies, a glass flag, and a description set by each subclass constructor.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Belrador.Instruments.AutoSamplers.E7650.Models.Trays
{
    public class TrayBase : ObservableCollection<Position>
    {
        public TrayBase(TrayOptions tray, Point offset, bool isGlassTray = false)
        {
            Tray = tray;
            Offset = offset;
            IsGlassTray = isGlassTray;
        }

        public string Description { get; protected set; }

        public bool IsGlassTray { get; private set; }

        public Point Offset { get; private set; }

        public TrayOptions Tray { get; private set; }

        /// <summary>
        /// Skips a position equal by name and tray to one already held, so a repeated name keeps
        /// its first coordinates.
        /// </summary>
        public new void Add(Position item)
        {
            if (!Contains(item))
            {
                base.Add(item);
            }
        }

        public void Remove(string name)
        {
            // The ToList snapshot means removing each match does not alter the sequence being
            // enumerated.
            List<Position> items = this.Where(q => q.Name == name).ToList<Position>();

            foreach (Position p in items)
                base.Remove(p);
        }
    }
}
