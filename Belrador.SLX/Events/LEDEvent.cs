/*
 * Defines the Prism event that carries a board's LED on or off state; its arguments hand the
 * value, board number, property name and sender to ComponentEventArgs<bool>.
 */
using System.Runtime.CompilerServices;
using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// An LED output of a board.
    /// </summary>
    public class LEDEvent : PubSubEvent<LEDEventArgs> { }

    public class LEDEventArgs : ComponentEventArgs<bool>
    {
        public LEDEventArgs() { }

        public LEDEventArgs(bool value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }
}
