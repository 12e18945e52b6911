/*
 * Publishes a process's error text through ErrorChangedEvent, tagging each event with the process
 * name and group this instance was constructed with. ProcessStatusPublisher owns one and forwards
 * SetError and ClearError to it.
 */
using System.Diagnostics;
using Prism.Events;
using Belrador.Common.Modules.ApplicationStatus.Events;
using Belrador.Common.Modules.ApplicationStatus.Publishers.Base;

namespace Belrador.Common.Modules.ApplicationStatus.Publishers
{
  [DebuggerStepThrough]
  public sealed class ErrorPublisher : ProcessFilteredPubBase<ErrorChangedEvent, ErrorChangedEventArgs, string>
  {
    public ErrorPublisher(IEventAggregator eventAggregator)
      : base(eventAggregator) { }

    public ErrorPublisher(IEventAggregator eventAggregator, string processName, string processGroup)
      : base(eventAggregator, processName, processGroup) { }

    #region ProcessFilteredPubBase Members

    protected override ErrorChangedEventArgs CreateEventArgs(string value, string filter, string propertyName = null, object sender = null)
    {
      // Takes the name and group from this instance, so every event names the process it was
      // created for.
      return new ErrorChangedEventArgs(value, Filter, ProcessGroup);
    }

    #endregion ProcessFilteredPubBase Members
  }
}
