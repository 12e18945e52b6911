/*
 * Exposes the on/off state of solenoid valves, fans and analog outputs as boolean properties. Each
 * property is read by name from components that the base class keeps from SolenoidEvent and keys
 * on the IValves type. The class implements several numbered valve and analog-output interfaces,
 * all served by the same lookups.
 */
using Belrador.SL2.Models.Base;
using Belrador.SL2.ViewModels.Base;
using Belrador.SLX.Events;
using Brivabex.Infrastructure.Interfaces;
using Prism.Events;

namespace Brivabex.Infrastructure.ViewModels
{
    public class ValvesViewModel : ComponentsViewModelBase<SolenoidEvent, SolenoidEventArgs, bool>, IValves, IValves4, IAnalogOuts4, IValves5, IAnalogOuts5, IValves6, IAnalogOuts6
    {
        #region Constructors

        /// <summary>
        /// This constructor takes no event aggregator, unlike the internal one.
        /// </summary>
        public ValvesViewModel()
        {
        }

        internal ValvesViewModel(IEventAggregator eventAggregator) : base(eventAggregator, typeof(IValves), false, 0)
        {
            if (IsDesignTime)
            {
            }
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Every property performs a fresh lookup when read, so no value is cached here and each
        /// read reflects the component at the moment of access.
        /// </summary>
        public bool ResIsoValve => GetComponent("ResIsoValve").Value;

        public bool PumpIsoValve => GetComponent("PumpIsoValve").Value;

        public bool InjectGas => GetComponent("InjectGas").Value;

        public bool Unused4v4 => GetComponent("Unused4v4").Value;

        public bool EvacControlValve => GetComponent("EvacControlValve").Value;

        public bool PressureFillGasValve => GetComponent("PressureFillGasValve").Value;

        public bool C2McctsFan => GetComponent("C2McctsFan").Value;

        public bool MasterCryoValve => GetComponent("MasterCryoValve").Value;

        public bool GCSplitValve => GetComponent("GCSplitValve").Value;

        public bool EvacReservoir => GetComponent("EvacReservoir").Value;

        public bool Unused6v3 => GetComponent("Unused6v3").Value;

        public bool C2Fan => GetComponent("C2Fan").Value;

        public bool M1BakeOut => GetComponent("M1BakeOut").Value;

        public bool M1DesorbIn => GetComponent("M1DesorbIn").Value;

        public bool M2DesorbIn => GetComponent("M2DesorbIn").Value;

        /// <summary>
        /// An4Out and An5Out are booleans read through the same solenoid-typed components as the
        /// valves, not byte levels like the proportional valve DAC.
        /// </summary>
        public bool An4Out => GetComponent("An4Out").Value;

        public bool An5Out => GetComponent("An5Out").Value;

        /// <summary>
        /// The Cts-prefixed properties are separate components from the unprefixed valves of the
        /// same name, and each one is read by its own key.
        /// </summary>
        public bool CtsEvacControlValve => GetComponent("CtsEvacControlValve").Value;

        public bool CtsPressureFillGasValve => GetComponent("CtsPressureFillGasValve").Value;

        public bool CtsPumpIsoValve => GetComponent("CtsPumpIsoValve").Value;

        public bool CtsResIsoValve => GetComponent("CtsResIsoValve").Value;

        public bool CtsEvacReservoir => GetComponent("CtsEvacReservoir").Value;

        public bool CtsLoopFlush => GetComponent("CtsLoopFlush").Value;

        #endregion Properties
    }
}
