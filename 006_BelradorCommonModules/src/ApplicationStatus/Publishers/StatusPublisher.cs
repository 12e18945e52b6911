using System.Diagnostics;
using Prism.Events;
using Belrador.Common.Modules.ApplicationStatus.Events;
using Belrador.Common.Modules.ApplicationStatus.Publishers.Base;

namespace Belrador.Common.Modules.ApplicationStatus.Publishers
{
  [DebuggerStepThrough]
  public sealed class StatusPublisher : ProcessFilteredPubBase<StatusChangedEvent, StatusChangedEventArgs, string>
  {
    public StatusPublisher(IEventAggregator eventAggregator)
      : base(eventAggregator) { }

    public StatusPublisher(IEventAggregator eventAggregator, string processName, string processGroup)
      : base(eventAggregator, processName,processGroup) { }
    #region ProcessFilteredPubBase Members

    protected override StatusChangedEventArgs CreateEventArgs(string value, string filter, string propertyName = null, object sender = null)
    {
      return new StatusChangedEventArgs(value, Filter, ProcessGroup);
    }

    #endregion ProcessFilteredPubBase Members
  }
}
