/*
 * Publishes a process's busy flag through IsBusyChangedEvent, tagging each event with the process
 * name and group given at construction. Callers change the flag through the inherited SetValue and
 * ClearValue.
 */
using Belrador.MVVM.Models.Base;
using Prism.Events;
using Belrador.Common.Modules.ApplicationStatus.Events;
using Belrador.Common.Modules.ApplicationStatus.Publishers.Base;

namespace Belrador.Common.Modules.ApplicationStatus.Publishers
{
  public sealed class IsBusyPublisher : ProcessFilteredPubBase<IsBusyChangedEvent, IsBusyChangedEventArgs, bool>
  {
    public IsBusyPublisher(IEventAggregator eventAggregator)
      : base(eventAggregator) { }

    public IsBusyPublisher(IEventAggregator eventAggregator, string processName, string processGroup)
      : base(eventAggregator, processName, processGroup) { }
    #region ProcessFilteredPubBase Members

    protected override IsBusyChangedEventArgs CreateEventArgs(bool value, string filter, string propertyName = null, object sender = null)
    {
      // Takes name and group from this instance, so every event names the process it was created
      // for.
      return new IsBusyChangedEventArgs(value, Filter, ProcessGroup);
    }

    #endregion ProcessFilteredPubBase Members
  }
}
