/*
 * Holds the live set of named positions for the robot. It contains the fixed and oven groups added
 * at construction, the optional fixed C and D groups, and the layouts of the trays in slots A and
 * B. GetTray builds each group fresh, and slot trays are cloned in with an A or B prefix. A group
 * is later removed by matching its tray value and prefix. Each Add and Remove raises its own
 * CollectionChanged notification.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Belrador.Instruments.AutoSamplers.E7650.Models.Trays
{
    public class Positions : ObservableCollection<Position>
    {
        #region Constructors
        public Positions()
        {    
            Initialize();
        }

        /// <summary>
        /// Initialize runs first, then the trays, then the optional groups. SetTrayA and SetTrayB
        /// find the unset slots at None, whose empty layout leaves nothing to remove.
        /// </summary>
        public Positions(TrayOptions trayA, TrayOptions trayB, bool isFixedCEnabled, bool isFixedDEnabled)
        {
            Initialize();
            SetTrayA(trayA);
            SetTrayB(trayB);
            SetIsFixedCEnabled(isFixedCEnabled);
            SetIsFixedDEnabled(isFixedDEnabled);
        }

        #endregion Constructors


        #region Properties

        public bool IsFixedCEnabled { get; private set; }

        public bool IsFixedDEnabled { get; private set; }

        /// <summary>
        /// AddPositions sets this from the slot tray's IsGlassTray, so choosing None resets it to
        /// false.
        /// </summary>
        public bool IsTrayAGlassContainer { get; private set; }

        public bool IsTrayBGlassContainer { get; private set; }

        public Point Offset { get; private set; }

        public TrayOptions TrayA { get; private set; }

        public TrayOptions TrayB { get; private set; }

        #endregion Properties


        #region Methods

        /// <summary>
        /// The duplicate check uses Position.Equals, so an entry with the same name and tray is
        /// ignored even if its point differs; repeated enables therefore add nothing.
        /// </summary>
        public new void Add(Position item)
        {
            if (!Contains(item))
            {
                base.Add(item);
            }
        }

        public new bool Remove(Position item)
        {
            return Contains(item) ? base.Remove(item) : false;
        }

        /// <summary>
        /// Matches on name alone across all trays. Example: Contains("A1") is true when slot A
        /// holds a layout with a position named 1.
        /// </summary>
        public bool Contains(string name)
        {
            IEnumerable<Position> result = this.Where(q => q.Name == name);
            return result.Count() > 0;
        }

        public void SetIsFixedCEnabled(bool value)
        {
            // Fixed C entries are added without a prefix; disabling removes every entry whose tray
            // is FixedCPositions.
            if (value)
                AddPositions(TrayOptions.FixedCPositions);
            else
                RemovePositions(TrayOptions.FixedCPositions);
        }

        public void SetIsFixedDEnabled(bool value)
        {
            if (value) 
                AddPositions(TrayOptions.FixedDPositions);
            else
                RemovePositions(TrayOptions.FixedDPositions);
        }

        public void SetOvenPositions(bool value)
        {
            if (value)
                AddPositions(TrayOptions.FixedOvenPositions);
            else
                RemovePositions(TrayOptions.FixedOvenPositions);
        }

        public void SetTrayA(TrayOptions value)
        {
            // This uses the old TrayA before it is overwritten; assigning first would leave the
            // previous layout's A entries behind. Example: switching slot A from HS_ST248_015 to
            // HS_ST384_006 removes A1-A15 and adds A1-A6.
            RemovePositions(TrayA, "A");
            AddPositions(value, "A");
            TrayA = value;
        }

        public void SetTrayB(TrayOptions value)
        {
            // The B prefix keeps this from touching slot A when both slots hold the same tray
            // type.
            RemovePositions(TrayB, "B");
            AddPositions(value, "B");
            TrayB = value;
        }

        #endregion Methods


        #region Private Methods

        private void AddPositions(TrayOptions tray, string prefix = "")
        {
            TrayBase t = GetTray(tray);

            // Only the slot prefixes update a glass flag; the fixed groups leave both flags alone.
            if (prefix == "A") IsTrayAGlassContainer = t.IsGlassTray;
            else if (prefix == "B") IsTrayBGlassContainer = t.IsGlassTray;

            foreach (Position p in t)
            {
                // A prefix other than "", "A" or "B" adds no positions.
                if (prefix == "")
                {
                    Add(p.Clone());
                }
                else if (prefix == "A")
                {
                    Add(p.Clone(prefix));
                }
                else if (prefix == "B")
                {
                    // Slot B copies are shifted by the tray's offset. Example: HS_ST384_006
                    // position 1 at (3.748, 0.381) becomes B1 at (3.748, 9.132).
                    Add(p.Clone(prefix, t.Offset));
                }
            }
        }

        private TrayBase GetTray(TrayOptions tray)
        {
            switch (tray)
            {
                // None yields an empty layout at the origin, so selecting it clears the slot and
                // adds nothing.
                case TrayOptions.None: return new TrayBase(tray, new Point(0, 0), false);
                case TrayOptions.HS_LT115_086: return new HS_LT115_086();
                case TrayOptions.HS_LT119_086: return new HS_LT119_086();
                case TrayOptions.HS_LT158_053: return new HS_LT158_053();
                case TrayOptions.HS_LT197_040: return new HS_LT197_040();
                case TrayOptions.HS_LT248_024: return new HS_LT248_024();
                case TrayOptions.HS_LT280_018: return new HS_LT280_018();
                case TrayOptions.HS_LT280_018_400: return new HS_LT280_018_400();
                case TrayOptions.HS_LT301_018: return new HS_LT301_018();
                case TrayOptions.HS_LT384_010: return new HS_LT384_010();
                case TrayOptions.HS_LT407_010: return new HS_LT407_010();
                case TrayOptions.HS_LT900_006: return new HS_LT900_006();
                case TrayOptions.HS_LTTB_016: return new HS_LTTB_016();
                case TrayOptions.HS_LTTB_020: return new HS_LTTB_020();
                case TrayOptions.HS_ST115_050: return new HS_ST115_050();
                case TrayOptions.HS_ST119_050: return new HS_ST119_050();
                case TrayOptions.HS_ST158_032: return new HS_ST158_032();
                case TrayOptions.HS_ST197_024: return new HS_ST197_024();
                case TrayOptions.HS_ST248_015: return new HS_ST248_015();
                case TrayOptions.HS_ST280_011: return new HS_ST280_011();
                case TrayOptions.HS_ST301_011: return new HS_ST301_011();
                case TrayOptions.HS_ST384_006: return new HS_ST384_006();
                case TrayOptions.HS_ST407_006: return new HS_ST407_006();

                case TrayOptions.HS_ELT384_012: return new HS_ELT384_012();
                case TrayOptions.HS_ELT403_012: return new HS_ELT403_012();
                case TrayOptions.HS_ELT282_021: return new HS_ELT282_021();

                case TrayOptions.FixedCPositions: return new FixedCPositions();
                case TrayOptions.FixedDPositions: return new FixedDPositions();
                case TrayOptions.FixedOvenPositions: return new FixedOvenPositions();
                case TrayOptions.FixedPositions: return new FixedPositions();
                // Every declared TrayOptions member has a case, so this line is reached only by a
                // value outside the enum, such as a cast integer.
                default: throw new NotImplementedException();
            }
        }

        /// <summary>
        /// The fixed and oven groups are added at construction; SetOvenPositions(false) can later
        /// take the oven group out.
        /// </summary>
        private void Initialize()
        {
            AddPositions(TrayOptions.FixedPositions);
            AddPositions(TrayOptions.FixedOvenPositions);
        }

        private void RemovePositions(TrayOptions tray, string prefix = "")
        {
            IEnumerable<Position> items;

            // An empty prefix matches every name, so the whole group for that tray is removed.
            if (prefix == "")
                items = this.Where(q => q.Tray == tray).ToList<Position>();
            else
                items = this.Where(q => q.Tray == tray && q.Name.StartsWith(prefix)).ToList<Position>();

            // items is a ToList snapshot, so removing entries inside the loop does not modify the
            // sequence being enumerated, which would throw.
            foreach (Position p in items)
            {
                this.Remove(p);
            }
        }

        #endregion Private Methods
    }
}
