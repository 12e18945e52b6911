/*
 * Generic base for publishers that hold one value for one process and publish each change through
 * the event aggregator. The process name is handed to the base as its string filter and the group
 * is kept here, so derived classes can stamp both onto the arguments they build in
 * CreateEventArgs. Value is read-only from outside; SetValue and ClearValue are the only paths
 * that change it and raise the event.
 */
using Prism.Mvvm;
using Prism.Events;
using Belrador.Common.Modules.ApplicationStatus.Events.Base;
using Belrador.MVVM.Models.Base;
using Belrador.MVVM.Events;
using System.Diagnostics;

namespace Belrador.Common.Modules.ApplicationStatus.Publishers.Base
{
  [DebuggerStepThrough]
  public abstract class ProcessFilteredPubBase<TEvent, TEventArgs, TValue> : GenericPubBindableBase<TEvent, TEventArgs, TValue, string>
    where TEvent : PubSubEvent<TEventArgs>, new()
    where TEventArgs : ProcessFilteredEventArgsBase<TValue>, IPropertyChangedEventArgs, new()
  {
    public ProcessFilteredPubBase(IEventAggregator eventAggregator)
      : base(eventAggregator)
    {
    }

    /// <summary>
    /// The process name goes to the base as the filter; the single-argument constructor leaves both
    /// name and group null.
    /// </summary>
    public ProcessFilteredPubBase(IEventAggregator eventAggregator, string processName, string processGroup)
      : base(eventAggregator, processName)
    {
      ProcessGroup = processGroup;
    }
    private TValue _Value;
    public TValue Value
    {
      get
      {
        return _Value;
      }
    }
    protected string ProcessGroup { get; private set; }

    public virtual void ClearValue()
    {
      _Value = default(TValue);
      // Writes the field directly, then publishes the type default (null, false or zero) under the
      // name "ClearValue".
      RaiseOnPropertyChanged(default(TValue), nameof(ClearValue));
    }
    public virtual bool SetValue(TValue value)
    {
      // SetProperty reports whether the stored value differed, but the event below is raised
      // either way, so subscribers also see repeated equal values.
      bool changed = SetProperty(ref _Value, value, nameof(SetValue));
      RaiseOnPropertyChanged(value, nameof(SetValue));
      return changed;
    }
  }
}
