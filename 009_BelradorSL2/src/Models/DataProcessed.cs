/*
 * Binds ComponentValue to DataProcessedEvent and its args with a bool value; it adds only a
 * constructor that passes its arguments to the base.
 */
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Prism.Events;

namespace Belrador.SL2.Models
{
    [System.Diagnostics.DebuggerStepThrough]
    internal class DataProcessed : ComponentValue<DataProcessedEvent, DataProcessedEventArgs, bool>
    {
        #region Constructor

        public DataProcessed(IEventAggregator eventAggregator, byte boardNumber, string key, string name) : base(eventAggregator, boardNumber, key, name) { }
        #endregion
    }
}
