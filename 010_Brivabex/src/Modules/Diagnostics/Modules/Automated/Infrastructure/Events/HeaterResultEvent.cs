/*
 * Prism event for heater diagnostic results. The payload sets the category to Heaters and records
 * which HeaterTypes item the status and message belong to.
 */
using Prism.Events;
using Brivabex.Modules.Diagnostics.Infrastructure.Enums;
using Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Enums;
using System.Runtime.CompilerServices;
using Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Events.Base;

namespace Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Events
{
    internal class HeaterResultEvent : PubSubEvent<HeaterResultEventArgs>
    { }

    internal class HeaterResultEventArgs : ResultBaseEventArgs
    {
        /// <summary>
        /// The parameterless constructor leaves HeaterType, Message and DiagnosticType at their
        /// defaults.
        /// </summary>
        public HeaterResultEventArgs() { }

        internal HeaterResultEventArgs(StatusTypes value, HeaterTypes heater, string message)
            : base(value, DiagnosticTypes.Heaters, message)
        {
            HeaterType = heater;
        }

        internal HeaterTypes HeaterType { get; private set; }
    }
}
