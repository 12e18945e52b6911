/*
 * Defines the Prism event that publishes a whole set of step items for one display column. The
 * item sequence is the filtered value, under the event name "StepItemAdded".
 */
using System.Collections.Generic;
using Belrador.Common.Modules.ApplicationStatus.Events.Base;
using Belrador.Common.Modules.StepStatus.Models;
using Prism.Events;

namespace Belrador.Common.Modules.StepStatus.Events
{
    public class StepItemsAddedEvent : PubSubEvent<StepItemsAddedEventArgs>
    {        
    }

    public class StepItemsAddedEventArgs : ProcessFilteredEventArgsBase<IEnumerable<StepItem>>
    {
        public StepItemsAddedEventArgs() 
        {
        }

        /// <summary>
        /// Without a process name or group, both filters default to "Any". The parameterless
        /// constructor leaves ColumnIndex at 0.
        /// </summary>
        public StepItemsAddedEventArgs(IEnumerable<StepItem> value, int columnIndex) : this(value, columnIndex, "Any", "Any")
        {
        }

		public StepItemsAddedEventArgs(IEnumerable<StepItem> value, int columnIndex, string processName, string processGroup, object sender = null) 
			: base(value, processName, processGroup, "StepItemAdded", sender)
        {
            ColumnIndex = columnIndex;
        }

        public int ColumnIndex { get; }
    }
}
