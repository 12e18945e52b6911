/*
 * Pairs a Prism event with its argument type, which carries the byte sent to an analog output and
 * its board number; propertyName defaults to the calling member.
 */
using System.Runtime.CompilerServices;
using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// The value sent to an analog output.
    /// </summary>
    public class AnalogOutEvent : PubSubEvent<AnalogOutEventArgs> { }

    public class AnalogOutEventArgs : ComponentEventArgs<byte>
    {
        public AnalogOutEventArgs() { }

        public AnalogOutEventArgs(byte value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }
}
