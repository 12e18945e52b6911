/*
 * Defines a Prism pub/sub event that announces a change in a step's status, together with its
 * payload. The payload passes the step id up as the filtered value under the event name
 * "StepChanged", and also keeps it as Id along with a status and a group id.
 */
using Belrador.Common.Modules.ApplicationStatus.Events.Base;
using Belrador.Common.Modules.StepStatus.Enums;
using Prism.Events;

namespace Belrador.Common.Modules.StepStatus.Events
{
	public class StepChangedEvent : PubSubEvent<StepChangedEventArgs>
	{
	}

    public class StepChangedEventArgs : ProcessFilteredEventArgsBase<string>
    {
        public StepChangedEventArgs() : this(string.Empty, StepStatusTypes.Visible)
        {
        }

        public StepChangedEventArgs(string id) : this(id, StepStatusTypes.Running)
        {
        }

        public StepChangedEventArgs(string id, StepStatusTypes status) : this(id, status, string.Empty)
        {
        }

        public StepChangedEventArgs(string id, string processName, string processGroup) : this(id, StepStatusTypes.Running, processName, processGroup)
        {
        }

        public StepChangedEventArgs(string id, StepStatusTypes status, string processName, string processGroup) : this(id, status, string.Empty, processName, processGroup)
        {
        }

        public StepChangedEventArgs(string id, StepStatusTypes status, string groupdId) : this(id, status, groupdId, "Any", "Any")
        {
        }

        /// <summary>
        /// Every shorter constructor chains down to this one and fills the gaps with defaults:
        /// status Running when only an id is given (Visible for the parameterless one), an empty
        /// group id, and "Any" for both process name and process group. For example, new
        /// StepChangedEventArgs("4") arrives here as ("4", Running, "", "Any", "Any").
        /// </summary>
        public StepChangedEventArgs(string id, StepStatusTypes status, string groupId, string processName, string processGroup, object sender = null) : base(id, processName, processGroup, "StepChanged", sender)
        {
            Id = id;
            Status = status;
            GroupdId = groupId;
        }
        
        public string GroupdId { get; }
        
        public string Id { get; }
        
        public StepStatusTypes Status { get; }
    }
}
