/*
 * Publishes a process's start time through ProcessStartTimeChangedEvent, tagging each event with
 * the process name and group given at construction. The value is nullable, so the inherited
 * ClearValue publishes null.
 */
using System;
using Prism.Events;
using Belrador.Common.Modules.ApplicationStatus.Events;
using Belrador.Common.Modules.ApplicationStatus.Publishers.Base;

namespace Belrador.Common.Modules.ApplicationStatus.Publishers
{
  public sealed class ProcessStartTimePublisher : ProcessFilteredPubBase<ProcessStartTimeChangedEvent, ProcessStartTimeChangedEventArgs, DateTime?>
  {
    public ProcessStartTimePublisher(IEventAggregator eventAggregator)
      : base(eventAggregator) { }

    public ProcessStartTimePublisher(IEventAggregator eventAggregator, string processName, string processGroup)
      : base(eventAggregator, processName, processGroup) { }
    #region ProcessFilteredPubBase Members

    protected override ProcessStartTimeChangedEventArgs CreateEventArgs(DateTime? value, string filter, string propertyName = null, object sender = null)
    {
      // Takes name and group from this instance, so every event names the process it was created
      // for.
      return new ProcessStartTimeChangedEventArgs(value, Filter, ProcessGroup);
    }
    #endregion ProcessFilteredPubBase Members
  }
}
