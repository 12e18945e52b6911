/*
 * Publishes StepChangedEvent through the event aggregator, tagging each step id with this
 * publisher's process name and group. It stores no state of its own: each SetValue overload builds
 * a new argument object and publishes it at once, even if the same id and status were sent before.
 * ProcessStatusPublisher owns one and forwards its SetStepState calls here.
 */
using Belrador.MVVM.Models.Base;
using Prism.Events;
using Belrador.Common.Modules.ApplicationStatus;
using Belrador.Common.Modules.ApplicationStatus.Events;
using Belrador.Common.Modules.StepStatus.Enums;
using Belrador.Common.Modules.StepStatus.Events;

namespace Belrador.Common.Modules.ApplicationStatus.Publishers
{
  public sealed class StepStatePublisher : EventAggregatorBindableBase
  {
    /// <summary>
    /// Without a process, both name and group are the literal "Any", so subscribers always see a
    /// non-null tag.
    /// </summary>
    public StepStatePublisher(IEventAggregator eventAggregator)
      : base(eventAggregator)
    {
      ProcessName = "Any";
      ProcessGroup = "Any";
    }
    public StepStatePublisher(IEventAggregator eventAggregator, string processName, string processGroup)
      : base(eventAggregator)
    {
      ProcessName = processName;
      ProcessGroup = processGroup;
    }

    public string ProcessGroup { get; }
    public string ProcessName { get; }

    #region IStepStateFilteredPublisher Members

    public void SetValue(string id) => RaiseStepChanged(id);

    public void SetValue(string id, StepStatusTypes status) => RaiseStepChanged(id, status);

    public void SetValue(string id, StepStatusTypes status, string groupId) => RaiseStepChanged(id, status, groupId);

    #endregion IStepStateFilteredPublisher Members

    #region Private Stuff

    /// <summary>
    /// The null-conditional call means that with no aggregator nothing is published and no
    /// exception is thrown. Each overload hands name and group to StepChangedEventArgs in the order
    /// that constructor expects, with groupId placed before them in the three-value form.
    /// </summary>
    private void RaiseStepChanged(string id, StepStatusTypes status) => EventAggregator?.GetEvent<StepChangedEvent>().Publish(new StepChangedEventArgs(id, status, ProcessName,ProcessGroup));
    private void RaiseStepChanged(string id) => EventAggregator?.GetEvent<StepChangedEvent>().Publish(new StepChangedEventArgs(id, ProcessName, ProcessGroup));
    private void RaiseStepChanged(string id, StepStatusTypes status, string groupId) => EventAggregator?.GetEvent<StepChangedEvent>().Publish(new StepChangedEventArgs(id, status, groupId, ProcessName, ProcessGroup)); 

    #endregion Private Stuff
  }
}
