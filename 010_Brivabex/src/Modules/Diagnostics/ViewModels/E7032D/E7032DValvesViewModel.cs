using Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D;
using Belrador.SL2.ViewModels.Base;
using Belrador.SLX.Events;
using Prism.Events;

namespace Brivabex.Modules.Diagnostics.ViewModels.E7032D
{
    /// <summary>
    /// ViewModel that wraps the Analytical Valves.  Analytical valves are the solenoids that connect to the panel
    /// 3V, pressurize, 2p valves, etc.
    /// It has nothing to do with the trap, loop.
    /// </summary>
    public class E7032DValvesViewModel : ComponentsViewModelBase<SolenoidEvent, SolenoidEventArgs, bool>, I7032DValves, I7032DAnalogOuts
    {
        #region Constructor

        /// <summary>
        /// In this designer constructor no components are registered, so reading any valve property
        /// here depends on what GetComponent returns without a registration.
        /// </summary>
        public E7032DValvesViewModel()
        {
            if (IsDesignTime)
            {
                return;
            }
        }

        /// <summary>
        /// Components are registered from I7032DValves and fed by SolenoidEvent carrying bool
        /// states.
        /// </summary>
        internal E7032DValvesViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator, typeof(I7032DValves), false)
        {
            if (IsDesignTime)
            {
                return;
            }
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Each getter reads the current solenoid state by name on every access. The property name
        /// must match the interface member, or the lookup fails.
        /// </summary>
        public bool ThreeWayValve => GetComponent(nameof(ThreeWayValve)).Value;

        public bool CryoValve => GetComponent(nameof(CryoValve)).Value;

        public bool PressurizeValve => GetComponent(nameof(PressurizeValve)).Value;

        public bool BackFlushControlValve => GetComponent(nameof(BackFlushControlValve)).Value;

        public bool TwoPositionA => GetComponent(nameof(TwoPositionA)).Value;

        public bool TwoPositionB => GetComponent(nameof(TwoPositionB)).Value;

        public bool InjectGasValve => GetComponent(nameof(InjectGasValve)).Value;

        public bool GCSplitValve => GetComponent(nameof(GCSplitValve)).Value;

        #endregion Properties
    }
}
