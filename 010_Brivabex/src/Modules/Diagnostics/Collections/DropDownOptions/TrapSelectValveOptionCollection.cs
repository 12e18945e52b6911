/*
 * Builds the fixed list of trap valve choices for a drop-down. The list holds a "--Select--"
 * placeholder mapped to Unknown, then Off, M1M2 and M2M3, each made as a new TrapSelectValveOption
 * by a private factory method.
 */
using System.Collections.ObjectModel;

namespace Brivabex.Modules.Diagnostics.Collections.DropDownOptions
{
    public class TrapSelectValveOptionCollection
    {
        /// <summary>
        /// Every call creates new option objects in a new collection. The initializer order sets
        /// the display order, so the placeholder is always at index 0 and M2M3 is last.
        /// </summary>
        public static ObservableCollection<TrapSelectValveOption> GetTrapSelectValveOptionCollection()
        {
            return new ObservableCollection<TrapSelectValveOption>
                    {
                        GetTrapUnknownOption(),
                        GetTrapOffOption(),
                        GetTrapM1M2Option(),
                        GetTrapM2M3Option()
                    };
        }

        private static TrapSelectValveOption GetTrapM1M2Option()
        {
            return new TrapSelectValveOption("M1M2", Brivabex.Infrastructure.Enums.TrapValvePositions.M1M2);
        }

        private static TrapSelectValveOption GetTrapM2M3Option()
        {
            return new TrapSelectValveOption("M2M3", Brivabex.Infrastructure.Enums.TrapValvePositions.M2M3);
        }

        private static TrapSelectValveOption GetTrapOffOption()
        {
            return new TrapSelectValveOption("Off", Brivabex.Infrastructure.Enums.TrapValvePositions.Off);
        }

        private static TrapSelectValveOption GetTrapUnknownOption()
        {
            return new TrapSelectValveOption("--Select--", Brivabex.Infrastructure.Enums.TrapValvePositions.Unknown);
        }
    }
}
