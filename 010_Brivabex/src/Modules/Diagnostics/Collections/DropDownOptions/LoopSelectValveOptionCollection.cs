/*
 * Builds the fixed list of loop valve choices for a drop-down. The list holds a "--Select--"
 * placeholder mapped to Unknown, then Off, Inline and Flush, each made as a new
 * LoopSelectValveOption by a private factory method.
 */
using System.Collections.ObjectModel;

namespace Brivabex.Modules.Diagnostics.Collections.DropDownOptions
{
    public class LoopSelectValveOptionCollection
    {
        /// <summary>
        /// Each call returns a fresh collection of new option instances, so two drop-downs filled
        /// from separate calls share no objects. The order of the initializer is the display order,
        /// with the placeholder at index 0.
        /// </summary>
        public static ObservableCollection<LoopSelectValveOption> GetLoopSelectValveOptionCollection()
        {
            return new ObservableCollection<LoopSelectValveOption>
                    {
                        GetLoopUnknownOption(),
                        GetLoopOffOption(),
                        GetLoopInlineOption(),
                        GetLoopFlushOption()
                    };
        }

        private static LoopSelectValveOption GetLoopFlushOption()
        {
            return new LoopSelectValveOption("Flush", Brivabex.Infrastructure.Enums.LoopValvePositions.Flush);
        }

        private static LoopSelectValveOption GetLoopInlineOption()
        {
            return new LoopSelectValveOption("Inline", Brivabex.Infrastructure.Enums.LoopValvePositions.Inline);
        }

        private static LoopSelectValveOption GetLoopOffOption()
        {
            return new LoopSelectValveOption("Off", Brivabex.Infrastructure.Enums.LoopValvePositions.Off);
        }

        private static LoopSelectValveOption GetLoopUnknownOption()
        {
            return new LoopSelectValveOption("--Select--", Brivabex.Infrastructure.Enums.LoopValvePositions.Unknown);
        }
    }
}
