/*
 * Defines a Prism pub/sub event that carries an eight-port valve position, with arguments built on
 * the shared generic changed-event payload.
 */
using System.Runtime.CompilerServices;
using Belrador.MVVM.Events;
using Belrador.IMS.Enums;
using Prism.Events;

namespace Belrador.Instruments.AutoSamplers.Rotary.Events
{
    public class RotaryStreamValveChangedEvent : PubSubEvent<RotaryStreamValveChangedEventArgs>
    {
    }

    public class RotaryStreamValveChangedEventArgs : GenericChangedEventArgs<EightPortValvePositions>
    {
        public RotaryStreamValveChangedEventArgs()
        {
        }

        /// <summary>
        /// When the caller omits propertyName, the compiler fills in the calling member's name.
        /// </summary>
        public RotaryStreamValveChangedEventArgs(EightPortValvePositions value, [CallerMemberName]string propertyName = null, object sender = null) : base(value, propertyName, sender)
        {
        }
    }
}
