/*
 * Publishes a process's elapsed time through ElapsedChangedEvent, building the arguments from the
 * name and group this instance was constructed with. ProcessStatusPublisher creates one and
 * forwards its SetElapsed and ClearElapsed calls here.
 */
using System;
using System.Diagnostics;
using Prism.Events;
using Belrador.Common.Modules.ApplicationStatus.Events;
using Belrador.Common.Modules.ApplicationStatus.Publishers.Base;

namespace Belrador.Common.Modules.ApplicationStatus.Publishers
{
  [DebuggerStepThrough]
  public sealed class ElapsedPublisher : ProcessFilteredPubBase<ElapsedChangedEvent, ElapsedChangedEventArgs, TimeSpan>
  {
    public ElapsedPublisher(IEventAggregator eventAggregator)
      : base(eventAggregator) { }

    public ElapsedPublisher(IEventAggregator eventAggregator, string processName, string processGroup)
      : base(eventAggregator, processName, processGroup) { }
    #region ProcessFilteredPubBase Members

    protected override ElapsedChangedEventArgs CreateEventArgs(TimeSpan value, string filter, string propertyName = null, object sender = null)
    {
      // Uses the publisher's own Filter and ProcessGroup, so every event carries the process this
      // instance was created for.
      return new ElapsedChangedEventArgs(value, Filter, ProcessGroup);
    }

    #endregion ProcessFilteredPubBase Members
  }
}
