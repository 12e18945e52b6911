/*
 * Prism event for rotary valve results that carry no position. The payload sets the category to
 * RotaryValves and names the valve that the status and message describe.
 */
using Prism.Events;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Diagnostics.Infrastructure.Enums;
using Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Enums;
using Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Events.Base;

namespace Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Events
{
    internal class RotaryValveResultEvent : PubSubEvent<RotaryValveResultEventArgs>
    { }

    internal class RotaryValveResultEventArgs : ResultBaseEventArgs
    {
        /// <summary>
        /// The parameterless constructor leaves RotaryValve, Message and DiagnosticType at their
        /// defaults.
        /// </summary>
        public RotaryValveResultEventArgs() { }

        internal RotaryValveResultEventArgs(StatusTypes value, RotaryValveTypes valve, string message)
            : base(value, DiagnosticTypes.RotaryValves, message)
        {
            RotaryValve = valve;
        }

        internal RotaryValveTypes RotaryValve { get; private set; }
    }
}
