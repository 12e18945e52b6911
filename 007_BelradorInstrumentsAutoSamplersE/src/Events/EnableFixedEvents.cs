using Prism.Events;

namespace Belrador.Instruments.AutoSamplers.E7650.Events
{
    /// <summary>
    /// Defines the IsFixedCEnabledEvent Event.
    /// </summary>
    public class IsFixedCEnabledEvent : PubSubEvent<IsFixedEnabledEventArgs>
    {
    }

    /// <summary>
    /// Defines the IsFixedDEnabledEvent Event.
    /// </summary>
    public class IsFixedDEnabledEvent : PubSubEvent<IsFixedEnabledEventArgs>
    {
    }

    /// <summary>
    /// Defines the FixedConfigChangedEvent Event.
    /// </summary>
    public class FixedConfigChangedEvent : PubSubEvent<IsFixedEnabledEventArgs>
    {
    }
}
