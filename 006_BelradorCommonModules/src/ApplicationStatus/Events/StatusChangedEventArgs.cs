/*
 * Status-text change for a named process and group. The constructor fixes the property name to
 * "Status", so subscribers can tell these arguments apart by that name.
 */
namespace Belrador.Common.Modules.ApplicationStatus.Events
{
    using Belrador.Common.Modules.ApplicationStatus.Events.Base;

    public class StatusChangedEventArgs : ProcessFilteredEventArgsBase<string>
    {
        public StatusChangedEventArgs()
        {
        }

        public StatusChangedEventArgs(string value, string processName, string processGroup, object sender = null)
            : base(value, processName, processGroup, "Status", sender)
        {
        }
    }
}
