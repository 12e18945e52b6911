/*
 * Defines the Prism event that says whether a process may continue; its value constructor tags the
 * bool with process name and group and names the property "IsContinueEnabled".
 */
using Prism.Events;
using Belrador.Common.Modules.ApplicationStatus.Events.Base;

namespace Belrador.Common.Modules.ApplicationStatus.Events
{
  public class IsContinueEnabledEvent : PubSubEvent<IsContinueEnabledEventArgs>
  {
  }

  public class IsContinueEnabledEventArgs : ProcessFilteredEventArgsBase<bool>
  {
    public IsContinueEnabledEventArgs()
    { }

    public IsContinueEnabledEventArgs(bool value, string processName, string processGroup, object sender = null)
      : base(value, processName, processGroup, "IsContinueEnabled", sender)
    {
    }    
  }
}
