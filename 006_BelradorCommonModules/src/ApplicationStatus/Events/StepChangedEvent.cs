/*
 * Declares the Prism event that carries step state changes through the aggregator.
 */
using Belrador.Common.Modules.StepStatus.Enums;
using Belrador.Common.Modules.StepStatus.Events;
using Prism.Events;

namespace Belrador.Common.Modules.ApplicationStatus.Events
{
  public class StepChangedEvent : PubSubEvent<StepChangedEventArgs>
  {
  }
}
