/*
 * Boolean board component published as SolenoidEvent and marked virtual or not at construction
 * through its base.
 */
using System.Diagnostics;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Prism.Events;

namespace Belrador.SL2.Models
{
    [DebuggerStepThrough]
    internal sealed class Solenoid : UnicardComponent<SolenoidEvent, SolenoidEventArgs, bool>, IComponentValue<bool>, IComponentSetValue<bool>
    {
        public Solenoid(IEventAggregator eventAggregator, byte boardNumber, string key, string name, bool virtualComponent = false)
            : base(eventAggregator, boardNumber, key, name)
        {
          // The component is treated as non-virtual when virtualComponent is omitted.
          SetIsVirtualComponent( virtualComponent );
        }
    }
}
