/*
 * Generic Prism event for rotary valve position results. T is the position type, so each valve's
 * own position enum can be carried by one event class. The payload sets the category to
 * RotaryValves and stores both the valve and the position.
 */
using Prism.Events;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Diagnostics.Infrastructure.Enums;
using Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Enums;
using System.Runtime.CompilerServices;
using Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Events.Base;

namespace Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Events
{
    /// <summary>
    /// Each closed type, such as RotaryValvePositionResultEvent&lt;EightPortValvePositions&gt;, is
    /// a separate event in the aggregator, so publisher and subscriber must use the same T.
    /// </summary>
    internal class RotaryValvePositionResultEvent<T> : PubSubEvent<RotaryValvePositionResultEventArgs<T>>
    {}

    internal class RotaryValvePositionResultEventArgs<T> : ResultBaseEventArgs
    {
        public RotaryValvePositionResultEventArgs() { }

        internal RotaryValvePositionResultEventArgs(StatusTypes value, RotaryValveTypes valve, T rotaryValvePosition, string message)
            : base(value, DiagnosticTypes.RotaryValves, message)
        {
            RotaryValve = valve;
            RotaryValvePosition = rotaryValvePosition;
        }

        internal RotaryValveTypes RotaryValve { get; private set; }

        internal T RotaryValvePosition { get; private set; }
    }
}
