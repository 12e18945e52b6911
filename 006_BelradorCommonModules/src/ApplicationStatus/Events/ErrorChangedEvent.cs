/*
 * Defines the Prism event for a process's error text; its value constructor tags the text with
 * process name and group and names the property "Error".
 */
using Prism.Events;
using Belrador.Common.Modules.ApplicationStatus.Events.Base;

namespace Belrador.Common.Modules.ApplicationStatus.Events
{
  public class ErrorChangedEvent : PubSubEvent<ErrorChangedEventArgs>
  {
  }

  public class ErrorChangedEventArgs : ProcessFilteredEventArgsBase<string>
  {
    public ErrorChangedEventArgs()
    { }

    public ErrorChangedEventArgs(string value, string processName, string processGroup, object sender = null)
      : base(value, processName, processGroup, "Error", sender)
    {
    }
  }
}
