using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// A temperature zone's safety tripped (Value true) or was reset; PropertyName is the zone.
    /// </summary>
    public class SafetyEvent : PubSubEvent<SafetyEventArgs> { }

    public class SafetyEventArgs : ComponentEventArgs<bool>
    {
        public SafetyEventArgs() { }

        public SafetyEventArgs(bool value, string message, byte boardNumber, string name)
            : base(value, boardNumber, name)
        {
            Message = message;
        }

        /// <summary>Why the safety tripped; empty on a reset.</summary>
        public string Message { get; }

        /// <summary>The line written to the safety log, e.g. "Board 4 Trap safety tripped: True Max Temp Exceeded: 410 (400)".</summary>
        public override string ToString()
        {
            return $"Board {BoardNumber} {PropertyName} safety tripped: {Value} {Message}";
        }
    }
}
