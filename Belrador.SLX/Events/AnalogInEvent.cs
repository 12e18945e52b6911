/*
 * Pairs a Prism event with its argument type, which carries a double reading plus the number of
 * the board it came from. CallerMemberName fills propertyName when it is omitted, and a
 * parameterless constructor also exists.
 */
using System.Runtime.CompilerServices;
using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// The calibrated reading of an analog input.
    /// </summary>
    public class AnalogInEvent : PubSubEvent<AnalogInEventArgs> { }

    public class AnalogInEventArgs : ComponentEventArgs<double>
    {
        public AnalogInEventArgs() { }

        public AnalogInEventArgs(double value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }
}
