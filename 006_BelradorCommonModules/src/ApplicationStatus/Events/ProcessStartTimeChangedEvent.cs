/*
 * Defines the Prism event for a process's start time as a nullable DateTime, so null can be
 * published; its value constructor adds process name and group and names the property
 * "ProcessStartTime".
 */
using System;
using Prism.Events;
using Belrador.Common.Modules.ApplicationStatus.Events.Base;

namespace Belrador.Common.Modules.ApplicationStatus.Events
{
  public class ProcessStartTimeChangedEvent : PubSubEvent<ProcessStartTimeChangedEventArgs>
  {
  }
  public class ProcessStartTimeChangedEventArgs : ProcessFilteredEventArgsBase<DateTime?>
  {
    public ProcessStartTimeChangedEventArgs()
    { }

    public ProcessStartTimeChangedEventArgs(DateTime? value, string processName, string processGroup, object sender = null)
      : base(value, processName, processGroup, "ProcessStartTime", sender)
    {
    }

  }
}
