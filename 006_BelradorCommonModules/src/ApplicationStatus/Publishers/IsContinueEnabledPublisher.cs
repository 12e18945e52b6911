/*
 * Publishes whether a process may continue through IsContinueEnabledEvent, tagging each event with
 * the process name and group given at construction. ProcessStatusPublisher owns one and forwards
 * SetIsContinueEnabled and its clearing call here.
 */
using System.Diagnostics;
using Prism.Events;
using Belrador.Common.Modules.ApplicationStatus.Events;
using Belrador.Common.Modules.ApplicationStatus.Publishers.Base;

namespace Belrador.Common.Modules.ApplicationStatus.Publishers
{
  [DebuggerStepThrough]
  public sealed class IsContinueEnabledPublisher : ProcessFilteredPubBase<IsContinueEnabledEvent, IsContinueEnabledEventArgs, bool>
  {
    public IsContinueEnabledPublisher(IEventAggregator eventAggregator)
      : base(eventAggregator) { }

    public IsContinueEnabledPublisher(IEventAggregator eventAggregator, string processName, string processGroup)
      : base(eventAggregator, processName, processGroup) { }
    #region ProcessFilteredPubBase Members

    protected override IsContinueEnabledEventArgs CreateEventArgs(bool value, string filter, string propertyName = null, object sender = null)
    {
      // Takes name and group from this instance, so every event names the process it was created
      // for.
      return new IsContinueEnabledEventArgs(value, Filter, ProcessGroup);
    }

    #endregion ProcessFilteredPubBase Members
  }
}
