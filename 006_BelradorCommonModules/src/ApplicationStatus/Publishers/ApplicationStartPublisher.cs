/*
 * Holds the application start time as a bindable property and publishes
 * ApplicationStartChangedEvent through the event aggregator whenever it changes. The base class
 * calls CreateEventArgs to build the payload, which here keeps only the value and sender, because
 * the argument type already fixes the property name.
 */
using System;
using Belrador.MVVM.Models.Base;
using Prism.Events;
using Belrador.Common.Modules.ApplicationStatus.Events;

namespace Belrador.Common.Modules.ApplicationStatus.Publishers
{
  public sealed class ApplicationStartPublisher : GenericPubBindableBase<ApplicationStartChangedEvent, ApplicationStartChangedEventArgs, DateTime>
  {
    public ApplicationStartPublisher(IEventAggregator eventAggregator)
      : base(eventAggregator)
    {
    }

    #region IApplicationStartTimePublisher Members

    private DateTime _ApplicationStart;
    public DateTime ApplicationStart
    {
      get { return _ApplicationStart; }
      set
      {
        // Publishes only when SetProperty reports a change, so assigning the same time twice
        // raises no event.
        if (SetProperty(ref _ApplicationStart, value))
          RaiseOnPropertyChanged(value, nameof(ApplicationStart));
      }
    }

    #endregion IApplicationStartTimePublisher Members
    #region GenericPubBindableBase Members

    protected override ApplicationStartChangedEventArgs CreateEventArgs(DateTime value, string propertyName = null, object sender = null)
    {
      return new ApplicationStartChangedEventArgs(value, sender);
    }

    #endregion GenericPubBindableBase Members
  }
}
