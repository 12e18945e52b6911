namespace Belrador.SL2.Models
{
    using Belrador.SL2.Handlers;
    using Belrador.SL2.Models.Base;
    using Belrador.SLX;
    using Belrador.MVVM.Events;
    using Belrador.Logging;
    using Belrador.SLX.Events;
    using Prism.Events;
    using System.Diagnostics;

    /// <summary>
    /// Heater max value holder. 
    /// Why?  because the heater valve driver inputs are not tightly controlled, they are variable voltage that require a timed
    /// signal to toggle from off to on, as the valve driver voltages increase the valve opening gets slower and slower.  We have
    /// to drive the initial opening of the valves to some known max condition (heater max) so that once they are in the fully on
    /// position we can make control adjustments such that the valves have a known change in flow.
    /// </summary>
    [DebuggerStepThrough]
    internal sealed class HeaterMax : ComponentValue<HeaterMaxEvent,HeaterMaxEventArgs, byte>
    {
        /// <summary>
        /// Holds the heater max as a byte. A Heater creates one of these and re-raises its Value
        /// changes through HeaterMaxChanged.
        /// </summary>
        public HeaterMax(IEventAggregator eventAggregator,
                            byte boardNumber,
                            string key,
                            string name)
            : base(eventAggregator,
                        boardNumber,
                        key,
                        name)
        {
        }
    }
}
