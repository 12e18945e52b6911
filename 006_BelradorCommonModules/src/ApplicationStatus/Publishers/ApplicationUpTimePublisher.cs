/*
 * Computes the application up time from a start time fixed at construction and publishes it as
 * ApplicationUpTimeChangedEvent. Nothing happens on its own: a caller, such as a timer, must call
 * UpdateUpTime each time a fresh value is wanted, and CreateEventArgs forwards value, property
 * name and sender.
 */
using System;
using Belrador.MVVM.Models.Base;
using Prism.Events;
using Belrador.Common.Modules.ApplicationStatus.Events;

namespace Belrador.Common.Modules.ApplicationStatus.Publishers
{  
  public sealed class ApplicationUpTimePublisher : GenericPubBindableBase<ApplicationUpTimeChangedEvent, ApplicationUpTimeChangedEventArgs, TimeSpan>
  {
    public ApplicationUpTimePublisher(IEventAggregator eventAggregator, DateTime applicationStartTime) 
      : base(eventAggregator)
    {
      _ApplicationStartTime = applicationStartTime;
    }

    private DateTime _ApplicationStartTime;

    #region IApplicationUpTimePublisher Members    

    public void UpdateUpTime()
    {
      // Measured against local time: started at 09:00:00 and called at 09:15:30, this gives
      // 00:15:30.
      TimeSpan upTime = DateTime.Now - _ApplicationStartTime;
      // Publishes on every call, even if the value equals the last one, and subscribers see
      // "UpdateUpTime" as the property name.
      RaiseOnPropertyChanged(upTime, nameof(UpdateUpTime));
    }

    #endregion IApplicationUpTimePublisher Members
    #region GenericPubBindableBase Members

    protected override ApplicationUpTimeChangedEventArgs CreateEventArgs(TimeSpan value, string propertyName = null, object sender = null)
    {
      return new ApplicationUpTimeChangedEventArgs(value, propertyName, sender);
    }

    #endregion GenericPubBindableBase Members
  }
}
