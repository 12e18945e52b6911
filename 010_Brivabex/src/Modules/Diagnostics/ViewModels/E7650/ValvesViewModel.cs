/*
 * Gives read-only valve states for the 7650. Each property reads the bool Value of the component
 * named after it. Components come from a base class typed on solenoid events and built with the
 * IValves7650 type.
 */
using Belrador.SL2.ViewModels.Base;
using Belrador.SLX.Events;
using Brivabex.Models.Instruments.E7650;
using Prism.Events;

namespace Brivabex.Modules.Diagnostics.ViewModels.E7650
{
    public class ValvesViewModel : ComponentsViewModelBase<SolenoidEvent, SolenoidEventArgs, bool>, IValves7650, IValves16, IValves17
    {
        #region Constructor(s)
        public ValvesViewModel()
            : base()
        {
            if (IsDesignTime)
            {
                return;
            }
        }

        /// <summary>
        /// Built by DiagnosticsValvesViewModel with the shared event aggregator.
        /// </summary>
        internal ValvesViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator, typeof(IValves7650))
        {
            if (IsDesignTime)
            {
                return;
            }
        }
        #endregion Constructor(s)

        #region Properties
        /// <summary>
        /// Each read calls GetComponent with the property's own name and returns its current Value;
        /// nothing is cached here.
        /// </summary>
        public bool LoopValve => GetComponent(nameof(LoopValve)).Value;

        public bool Pressurize => GetComponent(nameof(Pressurize)).Value;

        public bool Sample => GetComponent(nameof(Sample)).Value;

        public bool IntStd => GetComponent(nameof(IntStd)).Value;

        public bool BV1 => GetComponent(nameof(BV1)).Value;

        public bool BV2 => GetComponent(nameof(BV2)).Value;

        public bool BV3 => GetComponent(nameof(BV3)).Value;

        public bool BV4 => GetComponent(nameof(BV4)).Value;
        #endregion Properties
    }
}
