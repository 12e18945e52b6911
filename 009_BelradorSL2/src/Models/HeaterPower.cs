/*
 * Binds ComponentValue to HeaterPowerEvent and its args with a byte value, so a reading is limited
 * to 0 through 255; it adds only a constructor.
 */
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Prism.Events;

namespace Belrador.SL2.Models
{
    [System.Diagnostics.DebuggerStepThrough]
    internal class HeaterPower : ComponentValue<HeaterPowerEvent, HeaterPowerEventArgs, byte>
    {
        #region Constructor

        public HeaterPower(IEventAggregator eventAggregator, byte boardNumber, string key, string name) : base(eventAggregator, boardNumber, key, name) { }
        #endregion
    }
 }
