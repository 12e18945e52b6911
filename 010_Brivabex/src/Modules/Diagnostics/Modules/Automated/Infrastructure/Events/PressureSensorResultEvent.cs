/*
 * Prism event for pressure sensor diagnostic results. The payload sets the category to
 * PressureSensors and stores the PressureSensorTypes item the status and message refer to.
 */
using Prism.Events;
using Brivabex.Modules.Diagnostics.Infrastructure.Enums;
using Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Enums;
using System.Runtime.CompilerServices;
using Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Events.Base;

namespace Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Events
{
    internal class PressureSensorResultEvent : PubSubEvent<PressureSensorResultEventArgs>
    { }

    internal class PressureSensorResultEventArgs : ResultBaseEventArgs
    {
        /// <summary>
        /// The parameterless constructor leaves PressureSensorType, Message and DiagnosticType at
        /// their defaults.
        /// </summary>
        public PressureSensorResultEventArgs() { }

        internal PressureSensorResultEventArgs(StatusTypes value, PressureSensorTypes sensor, string message)
            : base(value, DiagnosticTypes.PressureSensors, message)
        {
            PressureSensorType = sensor;
        }

        public PressureSensorTypes PressureSensorType { get; private set; }

    }
}
