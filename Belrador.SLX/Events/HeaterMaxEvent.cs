using System.Runtime.CompilerServices;
using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// The highest power a zone's heater may take (0 to 255).
    /// </summary>
    public class HeaterMaxEvent : PubSubEvent<HeaterMaxEventArgs> { }

    public class HeaterMaxEventArgs : ComponentEventArgs<byte>
    {
        public HeaterMaxEventArgs() { }

        public HeaterMaxEventArgs(byte value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }
}
