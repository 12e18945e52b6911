using System.Runtime.CompilerServices;
using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// A solenoid (or a valve driven by another output) switched on or off.
    /// </summary>
    public class SolenoidEvent : PubSubEvent<SolenoidEventArgs> { }

    public class SolenoidEventArgs : ComponentEventArgs<bool>
    {
        public SolenoidEventArgs() { }

        public SolenoidEventArgs(bool value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }
}
