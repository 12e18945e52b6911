/*
 * Defines the Prism event for a process's status text; its value constructor tags the text with
 * process name and group and fixes the property name to "Status".
 */
using Prism.Events;
using Belrador.Common.Modules.ApplicationStatus.Events.Base;
using System.Runtime;
using Belrador.MVVM.Events;

namespace Belrador.Common.Modules.ApplicationStatus.Events
{
  public class StatusChangedEvent : PubSubEvent<StatusChangedEventArgs>
  {
  }
  public class StatusChangedEventArgs : ProcessFilteredEventArgsBase<string>
  {
    public StatusChangedEventArgs()
    { }

    public StatusChangedEventArgs(string value, string processName, string processGroup, object sender = null)
      : base(value, processName, processGroup, "Status", sender)
    {
    }
  }
}
