/*
 * Base for view models that subscribe to one Prism event and may limit which events they accept by
 * process name, process group or both. Constructors without a process name keep filtering off, so
 * every event matches. Constructors with one store the filter first and only then subscribe, so no
 * event is checked against filter settings that are not yet set. Derived classes call
 * GetDoesFilterMatch with the name and group carried by each incoming event.
 */
using System;
using Prism.Events;
using Belrador.MVVM.ViewModels.Base;

namespace Belrador.Common.Modules.ApplicationStatus.ViewModels.Base
{
  public abstract class ProcessFilteredViewModelBase<TEvent, TEventArgs> : SubViewModelBase<TEvent, TEventArgs>
    where TEvent : PubSubEvent<TEventArgs>, new()
    where TEventArgs : EventArgs, new()
  {
    /// <summary>
    /// Subscribes automatically with filtering off, so GetDoesFilterMatch accepts everything.
    /// </summary>
    public ProcessFilteredViewModelBase(IEventAggregator eventAggregator)
      : base(eventAggregator, true)
    {
    }

    public ProcessFilteredViewModelBase(IEventAggregator eventAggregator, ThreadOption threadOption)
      : base(eventAggregator, threadOption, true)
    {
    }

    public ProcessFilteredViewModelBase(IEventAggregator eventAggregator, ThreadOption threadOption, bool isAutoSubscribe)
      : base(eventAggregator, threadOption, isAutoSubscribe)
    {
    }

    /// <summary>
    /// Passes false to the base so it does not subscribe yet, sets the filter, then subscribes on a
    /// background thread. Group filtering stays off unless useProcessGroup is true, even when a
    /// group is given.
    /// </summary>
    public ProcessFilteredViewModelBase(IEventAggregator eventAggregator, string processName, bool useProcessName, string processGroup = null, bool useProcessGroup = false)
      : base(eventAggregator, false)
    {
      ProcessNameFilter = processName;
      ProcessGroupFilter = processGroup;
      UseFilter = true;
      UseProcessNameFilter = useProcessName;
      UseProcessGroupFilter = useProcessGroup;
      SubscribeToEventAggregator(ThreadOption.BackgroundThread);
    }

    public ProcessFilteredViewModelBase(IEventAggregator eventAggregator, ThreadOption threadOption, string processName, bool useProcessName, string processGroup = null, bool useProcessGroup = false)
      : base(eventAggregator, threadOption, false)
    {
      ProcessNameFilter = processName;
      ProcessGroupFilter = processGroup;
      UseFilter = true;
      UseProcessNameFilter = useProcessName;
      UseProcessGroupFilter = useProcessGroup;
      SubscribeToEventAggregator(threadOption);
    }

    /// <summary>
    /// Like the constructors above, but subscribing is left to isAutoSubscribe; when false, the
    /// caller must call SubscribeToEventAggregator itself.
    /// </summary>
    public ProcessFilteredViewModelBase(IEventAggregator eventAggregator, ThreadOption threadOption, bool isAutoSubscribe, string processName, bool useProcessName, string processGroup = null, bool useProcessGroup = false)
      : base(eventAggregator, threadOption, false)
    {
      ProcessNameFilter = processName;
      ProcessGroupFilter = processGroup;
      UseFilter = true;
      UseProcessNameFilter = useProcessName;
      UseProcessGroupFilter = useProcessGroup;
      if (isAutoSubscribe)
        SubscribeToEventAggregator(threadOption);
    }

    public string ProcessGroupFilter { get; private set; }
    public string ProcessNameFilter { get; private set; }
    public bool UseFilter { get; private set; }
    public bool UseProcessGroupFilter { get; private set; }
    public bool UseProcessNameFilter { get; private set; }

    /// <summary>
    /// Compares with ordinal, case-sensitive equality, and null equals null. Example: name filter
    /// on with "Import" rejects an event from "import", while with name filtering off any name
    /// passes.
    /// </summary>
    protected virtual bool GetDoesFilterMatch(string processName = null, string processGroup = null)
    {
      if (!UseFilter) return true;
      if (UseProcessNameFilter && ProcessNameFilter != processName) return false;
      if (UseProcessGroupFilter && ProcessGroupFilter != processGroup) return false;
      return true;
    }
  }
}
