/*
 * Boolean unicard component that publishes MPOSBitEvent; the attribute makes the debugger step
 * over its code.
 */
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Prism.Events;

namespace Belrador.SL2.Models {

    [System.Diagnostics.DebuggerStepThrough()]
    internal class MPOSBit : UnicardComponent<MPOSBitEvent, MPOSBitEventArgs, bool> {

        public MPOSBit(IEventAggregator eventAggregator, byte boardNumber, string key, string name) : base(eventAggregator, boardNumber, key, name) { }

    }
}
