/*
 * Binds ComponentValue to DataReceivedEvent and its args with a bool value; it adds only a
 * constructor that forwards to the base.
 */
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Prism.Events;

namespace Belrador.SL2.Models
{
    [System.Diagnostics.DebuggerStepThrough]
    internal class DataReceived : ComponentValue<DataReceivedEvent, DataReceivedEventArgs, bool>
    {
        #region Constructor

        public DataReceived(IEventAggregator eventAggregator, byte boardNumber, string key, string name) : base(eventAggregator, boardNumber, key, name) { }
        #endregion
    }
}
