/*
 * Prism event for on/off valve diagnostic results. The payload sets the category to Valves and
 * names the ValveTypes item the status and message describe.
 */
using Prism.Events;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Diagnostics.Infrastructure.Enums;
using Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Enums;
using Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Events.Base;

namespace Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Events
{
    internal class ValveResultEvent : PubSubEvent<ValveResultEventArgs>
    { }

    internal class ValveResultEventArgs : ResultBaseEventArgs
    {
        /// <summary>
        /// The parameterless constructor leaves Valve, Message and DiagnosticType at their
        /// defaults.
        /// </summary>
        public ValveResultEventArgs() { }

        internal ValveResultEventArgs(StatusTypes value, ValveTypes valve, string message)
            : base(value, DiagnosticTypes.Valves, message)
        {
            Valve = valve;
        }

        internal ValveTypes Valve { get; private set; }
    }
}
