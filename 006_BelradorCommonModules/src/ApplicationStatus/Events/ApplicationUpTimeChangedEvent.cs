/*
 * Defines the Prism event that carries the application up time as a TimeSpan; unlike the start
 * event, callers choose the property name, which is passed through to the base arguments.
 */
using Belrador.MVVM.Events;
using Prism.Events;

using System;

using Belrador.MVVM.Models.Base;

namespace Belrador.Common.Modules.ApplicationStatus.Events
{
  public class ApplicationUpTimeChangedEvent : PubSubEvent<ApplicationUpTimeChangedEventArgs>
  {    
  }
  public class ApplicationUpTimeChangedEventArgs : GenericChangedEventArgs<TimeSpan>
  {
    public ApplicationUpTimeChangedEventArgs()
    { }

    public ApplicationUpTimeChangedEventArgs(TimeSpan value, string propertyName = null, object sender = null) 
      : base(value, propertyName, sender)
    {
    }
  }
}
