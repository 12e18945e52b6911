/*
 * Shows the latest status text published through StatusChangedEvent, after the base class filters
 * events by process name and group. Each accepted event records the sending process and group and
 * then replaces Status, which notifies bound views through SetProperty.
 */
using System.Collections.Generic;
using Prism.Events;
using Belrador.Common.Modules.ApplicationStatus.Events;

namespace Belrador.Common.Modules.ApplicationStatus.ViewModels.New
{
  public class ProcessStatusViewModel : ProcessStateViewModelBase<StatusChangedEvent, StatusChangedEventArgs>
  {
    /// <summary>
    /// Passes a null aggregator and shows a fixed placeholder for designers.
    /// </summary>
    public ProcessStatusViewModel()
      : base(null)
    {
      Status = "Design Time";
    }

    public ProcessStatusViewModel(IEventAggregator eventAggregator)
      : base(eventAggregator)
    {
    }

    public ProcessStatusViewModel(IEventAggregator eventAggregator, ProcessFilterOn filterOn, ProcessFilterBehavior filterBehavior, IEnumerable<string> processNames, IEnumerable<string> processGroups)
      : base(eventAggregator, filterOn, filterBehavior, processNames, processGroups)
    {
    }

    private string _Status;
    public string Status
    {
      get { return _Status; }
      private set { SetProperty(ref _Status, value); }
    }

    protected override void OnChangeCallBack(StatusChangedEventArgs e)
    {
      // The event's Filter holds the process name; rejected events leave Status and the last
      // accepted names unchanged.
      if (!CanAcceptIncoming(e.Filter, e.ProcessGroup)) return;

      LastGroupNameAccepted = e.ProcessGroup;
      LastProcessNameAccepted = e.Filter;
      Status = e.Value;
    }
  }
}
