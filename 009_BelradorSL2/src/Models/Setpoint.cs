/*
 * Binds ComponentValue to SetpointOutEvent and its args with an int value; ZeroSetpoint uses one
 * as its staged value.
 */
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Prism.Events;

namespace Belrador.SL2.Models
{
    internal class Setpoint : ComponentValue<SetpointOutEvent, SetpointOutEventArgs, int>
    {
        #region Constructor

        public Setpoint(IEventAggregator eventAggregator, byte boardNumber, string key, string name) : base(eventAggregator, boardNumber, key, name) { }
        #endregion
    }
}
