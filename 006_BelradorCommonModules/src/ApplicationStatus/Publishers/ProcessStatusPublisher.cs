/*
 * Bundles one process's status, error, elapsed time, step state and continue flag behind a single
 * object. Each concern is delegated to its own publisher, all built from the same event aggregator
 * and, when given, the same process name and group, so every event a caller raises through this
 * object is tagged alike. Reads return the value each child last stored, Set and Clear calls
 * forward to the matching child, and Dispose releases the children it disposes.
 */
using System;
using Belrador.Common.Modules.ApplicationStatus.Publishers.Base;
using Belrador.Common.Modules.StepStatus.Enums;
using Prism.Events;

namespace Belrador.Common.Modules.ApplicationStatus.Publishers
{
  public sealed class ProcessStatusPublisher : Process.IProcessStatusPublisher, IDisposable
  {
    private readonly ElapsedPublisher _ElapsedPub;
    private readonly ErrorPublisher _ErrorPub;
    private readonly StatusPublisher _StatusPub;
    private readonly StepStatePublisher _StepStatePub;
    private readonly IsContinueEnabledPublisher _IsContinueEnabledPub;
    private bool _Disposed;
    public string ProcessName { get; private set; }
    public string ProcessGroup { get; private set; }
    /// <summary>
    /// Without a name and group, ProcessName and ProcessGroup stay null; the step publisher then
    /// tags its events "Any", while the others get null name and group.
    /// </summary>
    public ProcessStatusPublisher(IEventAggregator eventAggregator)
    {
      _StatusPub = new StatusPublisher(eventAggregator);
      _ErrorPub = new ErrorPublisher(eventAggregator);
      _ElapsedPub = new ElapsedPublisher(eventAggregator);
      _StepStatePub = new StepStatePublisher(eventAggregator);
      _IsContinueEnabledPub = new IsContinueEnabledPublisher(eventAggregator);
    }

    public ProcessStatusPublisher(IEventAggregator eventAggregator, string processName, string processGroup)
    {
      ProcessName = processName;
      ProcessGroup = processGroup;
      _StatusPub = new StatusPublisher(eventAggregator, processName, processGroup);
      _ErrorPub = new ErrorPublisher(eventAggregator, processName, processGroup);
      _ElapsedPub = new ElapsedPublisher(eventAggregator, processName, processGroup);
      _StepStatePub = new StepStatePublisher(eventAggregator, processName, processGroup);
      _IsContinueEnabledPub = new IsContinueEnabledPublisher(eventAggregator, processName, processGroup);
    }

    /// <summary>
    /// These read the value the child publisher last stored through SetValue or ClearValue.
    /// </summary>
    public TimeSpan Elapsed => _ElapsedPub.Value;
    public string Error => _ErrorPub.Value;
    public string Status => _StatusPub.Value;

    public bool IsContinueEnabled => _IsContinueEnabledPub.Value;

    /// <summary>
    /// Clears status, error, elapsed and the continue flag in that order, each raising its own
    /// event; step state is not touched.
    /// </summary>
    public void ClearAll()
    {
      ClearStatus();
      ClearError();
      ClearElapsed();
      ClearIsContinueEnabled();
    }

    #region IIsContinueEnabledFilteredPublisher Members

    private void ClearIsContinueEnabled() => _IsContinueEnabledPub.ClearValue();

    #endregion IIsContinueEnabledFilteredPublisher Members
    #region IElapsedChangedFilteredPublisher Members

    public void ClearElapsed() => _ElapsedPub.ClearValue();

    #endregion IElapsedChangedFilteredPublisher Members
    #region IErrorChangedFilteredPublisher Members

    public void ClearError() => _ErrorPub.ClearValue();

    #endregion IErrorChangedFilteredPublisher Members
    #region IStatusChangedFilteredPublisher Members

    public void ClearStatus() => _StatusPub.ClearValue();

    public bool SetElapsed(TimeSpan value) => _ElapsedPub.SetValue(value);

    public bool SetError(string value) => _ErrorPub.SetValue(value);

    /// <summary>
    /// Returns nothing, unlike the other setters, so the caller cannot see whether the flag
    /// changed.
    /// </summary>
    public void SetIsContinueEnabled(bool value) => _IsContinueEnabledPub.SetValue(value);

    public bool SetStatus(string value) => _StatusPub.SetValue(value);

    /// <summary>
    /// The three overloads forward to the step publisher, which publishes a new step event on every
    /// call.
    /// </summary>
    public void SetStepState(string id) => _StepStatePub.SetValue(id);

    public void SetStepState(string id, StepStatusTypes status) => _StepStatePub.SetValue(id, status);

    public void SetStepState(string id, StepStatusTypes status, string groupId) => _StepStatePub.SetValue(id, status, groupId);

    #endregion IStatusChangedFilteredPublisher Members



    /// <summary>
    /// The finalizer passes false, so it only marks this object disposed and touches no child
    /// publishers.
    /// </summary>
    ~ProcessStatusPublisher() => Dispose(false);


    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The _Disposed guard makes repeated calls no-ops; only an explicit Dispose disposes the
    /// status, error, elapsed and continue-enabled publishers.
    /// </summary>
    private void Dispose(bool disposing)
    {
      if (_Disposed) return;
      if (disposing)
      {
        _StatusPub?.Dispose();
        _ErrorPub?.Dispose();
        _ElapsedPub?.Dispose();
        _IsContinueEnabledPub?.Dispose();
      }
      _Disposed = true;
    }
  }
}
