/*
 * Defines the Prism event that reports a process's elapsed time; its value constructor tags the
 * TimeSpan with process name and group and fixes the property name to "Elapsed".
 */
using System;
using Prism.Events;
using Belrador.Common.Modules.ApplicationStatus.Events.Base;

namespace Belrador.Common.Modules.ApplicationStatus.Events
{
  public class ElapsedChangedEvent : PubSubEvent<ElapsedChangedEventArgs>
  {
  }
  public class ElapsedChangedEventArgs : ProcessFilteredEventArgsBase<TimeSpan>
  {
    public ElapsedChangedEventArgs()
    { }

    public ElapsedChangedEventArgs(TimeSpan value, string processName, string processGroup, object sender = null)
      : base(value, processName, processGroup, "Elapsed", sender)
    {
    }
  }
}
