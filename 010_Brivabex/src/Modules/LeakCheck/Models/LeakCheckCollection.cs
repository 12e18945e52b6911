/*
 * Builds the default set of leak-check items: three tower inlets, the 7200 inlet and the 7650
 * trays, all appended in one pass by AddDefaultItems. Every item starts Pending with no start or
 * end time, and only the 7200 items are enabled. AddInletPositions creates the items, forming each
 * ID from an optional tray prefix and the position number. A fresh collection ends up with 77
 * items: 48 tower, 8 for 7200 and 21 for 7650.
 */
using System;
using System.Linq;
using Belrador.Common.Modules.Sequence.Enums;
using Belrador.MVVM.Models.Base;

namespace Brivabex.Modules.LeakCheck.Models
{
    [Serializable()]
    public class LeakCheckCollection : CollectionBase<LeakCheckItem>
    {
        public LeakCheckCollection() : base()
        {
        }

        /// <summary>
        /// Items are appended in this order, so the collection runs tower 1, tower 2, tower 3,
        /// 7200, then 7650. Nothing here checks for existing items, so calling this twice adds a
        /// second full set.
        /// </summary>
        public void AddDefaultItems()
        {
            AddInletTowerPositions(1);
            AddInletTowerPositions(2);
            AddInletTowerPositions(3);
            Add7200Positions();
            Add7650Positions();
        }

        private void Add7200Positions()
        {
            foreach (int i in Enumerable.Range(1, 9))
            {
                // Position 2 is skipped, leaving eight items with positions 1 and 3 through 9.
                if (i == 2) continue;
                LeakCheckItem leakCheckItem = new LeakCheckItem
                {
                    ID = i.ToString(),
                    Inlet = 7200,
                    Position = i,
                    Status = SequenceStatus.Pending,
                    StartTime = null,
                    EndTime = null,
                    IsEnabled = true,
                };
                Add(leakCheckItem);
            }
        }

        private void Add7650Positions()
        {
            // Tray F adds positions 3 to 5 (IDs "F3" to "F5"). Trays C and D add positions 1 to 9 (IDs "C1"
            // to "D9"). All of them start disabled.
            AddInletPositions(7650, 3, 3, "F", false);
            AddInletPositions(7650, 1, 9, "C", false);
            AddInletPositions(7650, 1, 9, "D", false);
        }

        /// <summary>
        /// Range(startingIndex, count) yields count consecutive numbers; for example (3, 3) gives
        /// 3, 4 and 5. When tray is null the concatenation yields just the number, so the IDs are
        /// "1", "2" and so on.
        /// </summary>
        private void AddInletPositions(int inlet, int startingIndex, int count, string tray = null, bool isEnabled = true)
        {
            foreach (int i in Enumerable.Range(startingIndex, count))
            {
                LeakCheckItem leakCheckItem = new LeakCheckItem
                {
                    ID = tray + i.ToString(),
                    Inlet = inlet,
                    Position = i,
                    Status = SequenceStatus.Pending,
                    StartTime = null,
                    EndTime = null,
                    IsEnabled = isEnabled
                };
                Add(leakCheckItem);
            }
        }

        private void AddInletTowerPositions(int inlet)
        {
            // Each tower inlet gets positions 1 to 16, all disabled and with bare numeric IDs. The
            // inlet number passed in (1, 2 or 3) becomes Inlet.
            AddInletPositions(inlet, 1, 16, null, false);            
        }
    }
}
