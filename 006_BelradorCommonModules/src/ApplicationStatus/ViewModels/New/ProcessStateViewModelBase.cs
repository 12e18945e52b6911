/*
 * Base for view models that subscribe to one Prism event and decide per event whether to accept
 * it, based on the sending process's name or group. The filter is chosen by ProcessFilterOn (exact
 * or substring match, on name, group or both) and ProcessFilterBehavior (accept or reject
 * matches). Stored names and groups are upper-cased once at construction and incoming ones
 * upper-cased on each check, so matching ignores case. Derived classes call CanAcceptIncoming from
 * their event callback and record the last accepted name and group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prism.Events;
using Belrador.MVVM.ViewModels.Base;

namespace Belrador.Common.Modules.ApplicationStatus.ViewModels.New
{
  public abstract class ProcessStateViewModelBase<TEvent, TEventArgs> : SubViewModelBase<TEvent, TEventArgs>
    where TEvent : PubSubEvent<TEventArgs>, new()
    where TEventArgs : EventArgs, new()
  {
    /// <summary>
    /// Chains with autoSubscribe false, so the base does not subscribe, then subscribes here on a
    /// background thread once construction is done.
    /// </summary>
    public ProcessStateViewModelBase(IEventAggregator eventAggregator)
      : this(eventAggregator, ThreadOption.BackgroundThread, false)
    {
      SubscribeToEventAggregator(ThreadOption.BackgroundThread);
    }

    /// <summary>
    /// Filtering is set to None, so CanAcceptIncoming accepts every event.
    /// </summary>
    public ProcessStateViewModelBase(IEventAggregator eventAggregator, ThreadOption threadOption, bool autoSubscribeToEvent)
      : this(eventAggregator, threadOption, autoSubscribeToEvent, ProcessFilterOn.None, ProcessFilterBehavior.None, null, null)
    {
    }

    /// <summary>
    /// Stores the filter settings through the chained constructor without auto-subscribing, then
    /// subscribes on a background thread.
    /// </summary>
    public ProcessStateViewModelBase(IEventAggregator eventAggregator, ProcessFilterOn filterOn, ProcessFilterBehavior filterBehavior, IEnumerable<string> processNames, IEnumerable<string> processGroups)
      : this(eventAggregator, ThreadOption.BackgroundThread, false, filterOn, filterBehavior, processNames, processGroups)
    {
      SubscribeToEventAggregator(ThreadOption.BackgroundThread);
    }

    public ProcessStateViewModelBase(IEventAggregator eventAggregator, ThreadOption threadOption, bool autoSubscribeToEvent, ProcessFilterOn filterOn, ProcessFilterBehavior filterBehavior, IEnumerable<string> processNames, IEnumerable<string> processGroups)
      : base(eventAggregator, threadOption, autoSubscribeToEvent)
    {
      ProcessFilterOn = filterOn;
      ProcessFilterBehavior = filterBehavior;
      // A null list becomes an empty one, so an exact match never succeeds; names like "Import"
      // are kept as "IMPORT".
      ProcessNames = processNames == null
        ? new List<string>()
        : new List<string>(processNames.Select(name => name.ToUpper()));
      ProcessGroups = processGroups == null
        ? new List<string>()
        : new List<string>(processGroups.Select(group => group.ToUpper()));
    }

    protected ProcessFilterBehavior ProcessFilterBehavior { get; }
    public string LastProcessNameAccepted { get; protected set; }
    public string LastGroupNameAccepted { get; protected set; }
    protected ProcessFilterOn ProcessFilterOn { get; }
    protected IEnumerable<string> ProcessGroups { get; }
    protected IEnumerable<string> ProcessNames { get; }

    /// <summary>
    /// Computes whether the event matches the chosen filter, then applies the behavior. Example:
    /// NameExact with RejectMatch and names ["IMPORT"]; an event from "Import" matches, so the
    /// method returns false. Any other filter value returns true without checking.
    /// </summary>
    protected bool CanAcceptIncoming(string processName, string processGroup)
    {
      bool isMatch;
      switch (ProcessFilterOn)
      {
        case ProcessFilterOn.NameExact:
          isMatch = HasProcessName(processName);
          break;
        case ProcessFilterOn.GroupExact:
          isMatch = HasProcessGroup(processGroup);
          break;
        case ProcessFilterOn.NameAndGroupExact:
          isMatch = HasProcessName(processName) && HasProcessGroup(processGroup);
          break;
        case ProcessFilterOn.NameContains:
          isMatch = HasProcessNameThatContains(processName);
          break;
        case ProcessFilterOn.GroupContains:
          isMatch = HasProcessGroupThatContains(processGroup);
          break;
        case ProcessFilterOn.NameAndGroupContains:
          isMatch = HasProcessNameThatContains(processName) && HasProcessGroupThatContains(processGroup);
          break;
        default:
          return true;
      }

      // Any behavior other than AcceptMatch or RejectMatch accepts the event even when a filter
      // ran.
      if (ProcessFilterBehavior == ProcessFilterBehavior.AcceptMatch) return isMatch;
      if (ProcessFilterBehavior == ProcessFilterBehavior.RejectMatch) return !isMatch;
      return true;
    }

    /// <summary>
    /// Null, empty or whitespace names never match; otherwise the upper-cased name must equal a
    /// stored entry.
    /// </summary>
    protected bool HasProcessName(string processName)
    {
      if (string.IsNullOrWhiteSpace(processName)) return false;
      return ProcessNames != null && ProcessNames.Contains(processName.ToUpper());
    }

    protected bool HasProcessGroup(string processGroup)
    {
      if (string.IsNullOrWhiteSpace(processGroup)) return false;
      return ProcessGroups != null && ProcessGroups.Contains(processGroup.ToUpper());
    }

    /// <summary>
    /// Checks whether the incoming name contains any stored entry as a substring. Example: stored
    /// "LOAD" and incoming "Preload" gives "PRELOAD", which contains "LOAD", so it matches.
    /// </summary>
    protected bool HasProcessNameThatContains(string processName)
    {
      if (string.IsNullOrWhiteSpace(processName)) return false;
      string upperName = processName.ToUpper();
      return ProcessNames != null && ProcessNames.Any(name => upperName.Contains(name));
    }

    /// <summary>
    /// Same substring rule as the name check, applied to the group list.
    /// </summary>
    protected bool HasProcessGroupThatContains(string processGroup)
    {
      if (string.IsNullOrWhiteSpace(processGroup)) return false;
      string upperGroup = processGroup.ToUpper();
      return ProcessGroups != null && ProcessGroups.Any(group => upperGroup.Contains(group));
    }
  }
}
