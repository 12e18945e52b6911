/*
 * Carries heater power as a byte with its board number, so values outside 0 to 255 cannot be
 * published. propertyName defaults to the caller.
 */
using System.Runtime.CompilerServices;
using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// The power sent to a zone's heater (0 to 255).
    /// </summary>
    public class HeaterPowerEvent : PubSubEvent<HeaterPowerEventArgs> { }

    public class HeaterPowerEventArgs : ComponentEventArgs<byte>
    {
        public HeaterPowerEventArgs() { }

        public HeaterPowerEventArgs(byte value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }
}
