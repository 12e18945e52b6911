/*
 * Sealed boolean unicard component that publishes SolenoidEvent and can be marked virtual; the
 * attribute makes the debugger step over its code.
 */
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Prism.Events;
using SLX = Belrador.SLX.Events;

namespace Belrador.SL2.Models {
    [System.Diagnostics.DebuggerStepThrough()]
    internal sealed class TwoPosValve : UnicardComponent<SolenoidEvent, SolenoidEventArgs, bool> {

        public TwoPosValve(IEventAggregator eventAggregator, byte boardNumber, string key, string name, bool virtualComponent = false) : base(eventAggregator, boardNumber, key, name) {
            SetIsVirtualComponent(virtualComponent);
        }

    }
}
