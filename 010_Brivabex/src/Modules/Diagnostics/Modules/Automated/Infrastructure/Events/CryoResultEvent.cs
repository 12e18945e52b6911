/*
 * Prism event carrying a cryo diagnostic result. The payload fixes the category to Cryo and
 * records which CryoTypes item the status and message refer to.
 */
using Prism.Events;
using Brivabex.Modules.Diagnostics.Infrastructure.Enums;
using Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Enums;
using Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Events.Base;

namespace Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Events
{
    internal class CryoResultEvent : PubSubEvent<CryoResultEventArgs>
    { }

    internal class CryoResultEventArgs : ResultBaseEventArgs
    {
        /// <summary>
        /// The parameterless constructor leaves Mod, Message and DiagnosticType at their defaults.
        /// </summary>
        public CryoResultEventArgs() { }

        internal CryoResultEventArgs(StatusTypes value, CryoTypes mod, string message)
            : base(value, DiagnosticTypes.Cryo, message)
        {
            Mod = mod;
        }

        internal CryoTypes Mod { get; private set; }
    }
}
