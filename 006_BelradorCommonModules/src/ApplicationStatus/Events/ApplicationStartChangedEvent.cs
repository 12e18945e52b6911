/*
 * Defines the Prism event that carries the application start time, whose value constructor fixes
 * the property name to "ApplicationStart" so callers pass only the time and sender.
 */
using System;
using Belrador.MVVM.Events;
using Belrador.MVVM.Models.Base;
using Prism.Events;

namespace Belrador.Common.Modules.ApplicationStatus.Events
{
  public class ApplicationStartChangedEvent : PubSubEvent<ApplicationStartChangedEventArgs>
  { }
  public class ApplicationStartChangedEventArgs : GenericChangedEventArgs<DateTime>
  {
    public ApplicationStartChangedEventArgs()
    { }

    public ApplicationStartChangedEventArgs(DateTime value, object sender = null)
      : base(value, "ApplicationStart", sender)
    {
    } 

   
  }
}
