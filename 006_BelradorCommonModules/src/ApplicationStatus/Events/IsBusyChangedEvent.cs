/*
 * Defines the Prism event for a process's busy flag; its value constructor tags the bool with
 * process name and group and names the property "IsBusy".
 */
using Prism.Events;
using Belrador.Common.Modules.ApplicationStatus.Events.Base;

namespace Belrador.Common.Modules.ApplicationStatus.Events
{
  public class IsBusyChangedEvent : PubSubEvent<IsBusyChangedEventArgs>
  {
  }

  public class IsBusyChangedEventArgs : ProcessFilteredEventArgsBase<bool>
  {
    public IsBusyChangedEventArgs()
    { }

    public IsBusyChangedEventArgs(bool value, string processName, string processGroup, object sender = null)
      : base(value, processName, processGroup, "IsBusy", sender)
    {
    }
  }
}
