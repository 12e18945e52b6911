/*
 * Event payload holding a double value, the board number and a property name; when the property
 * name is omitted, the compiler fills it with the calling member's name so subscribers can route
 * by name.
 */
using Belrador.SLX.Events.Base;
using System.Runtime.CompilerServices;
using SLX = Belrador.SLX.Events;


namespace Belrador.SL2.Events {
    public class TemperatureZoneEventArgs : ComponentEventArgs<double> {
        public TemperatureZoneEventArgs() { }

        public TemperatureZoneEventArgs(double value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null) : base(value, boardNumber, propertyName, sender) { }
    }
}
