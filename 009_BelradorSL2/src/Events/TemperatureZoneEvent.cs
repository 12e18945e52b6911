/*
 * Prism pub/sub event that carries temperature zone readings as TemperatureZoneEventArgs.
 */
using Prism.Events;

namespace Belrador.SL2.Events {
    public class TemperatureZoneEvent : PubSubEvent<TemperatureZoneEventArgs> { }
}
