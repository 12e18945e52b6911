/*
 * Prism event whose payload pairs a topic string with a value of any type, so one event class can
 * carry many topics. Both fields are set once in the constructor.
 */
using Prism.Events;

namespace Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Events
{
    public class GenericEvent<TValue> : PubSubEvent<EventParameters<TValue>>
    { }

    public class EventParameters<TValue>
    {
        public string Topic { get; private set; }

        public TValue Value { get; private set; }

        public EventParameters(string topic, TValue value)
        {
            Topic = topic;
            Value = value;
        }
    }
}
