/*
 * Maps named hardware outputs onto boolean and byte properties. Each boolean read or write looks
 * up its output by name on the unicard controller at the moment of access, and the two DAC values
 * are passed to a ProportionalValve built over the same controller. The internal helpers switch
 * groups of outputs off by setting properties one after another, so the outputs change in
 * sequence, not all at once. Which group is cleared depends on the helper: everything, everything
 * except the focuser-bake pair, or the outputs of one card type.
 */
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Interfaces;

namespace Brivabex.Infrastructure.Models {
    internal class Valves :IValves, IValves4, IAnalogOuts4, IValves5, IAnalogOuts5, IValves6, IAnalogOuts6 {
        /// <summary>
        /// Created from the same controller object that was passed to the constructor.
        /// </summary>
        private ProportionalValve _ProportionalValve;
        private IUnicardComponents _UnicardController;

        /// <summary>
        /// The controller is kept and also handed to the ProportionalValve; every property goes
        /// through it, so it must be usable before any property is accessed.
        /// </summary>
        internal Valves(IUnicardComponents controller) {
            _UnicardController = controller;
            _ProportionalValve = new ProportionalValve(controller);
        }

        #region Six Pack

        #region Analog Out

        /// <summary>
        /// These analog outputs are exposed as on/off values; each access fetches the output by its
        /// name string, so the name must match the one the controller uses.
        /// </summary>
        public bool M1BakeOut {
            get => _UnicardController.GetAnalogOut(true, "M1BakeOut").Value;
            set { _UnicardController.GetAnalogOut(true, "M1BakeOut").SetValue(value); }
        }

        public bool M1DesorbIn {
            get => _UnicardController.GetAnalogOut(true, "M1DesorbIn").Value;
            set { _UnicardController.GetAnalogOut(true, "M1DesorbIn").SetValue(value); }
        }

        public bool M2DesorbIn {
            get => _UnicardController.GetAnalogOut(true, "M2DesorbIn").Value;
            set { _UnicardController.GetAnalogOut(true, "M2DesorbIn").SetValue(value); }
        }

		/// <summary>
		/// An4Out and An5Out are cleared only by TurnOffValves for card type Six, not by either
		/// TurnOffAllValves helper.
		/// </summary>
		public bool An4Out
		{
			get => _UnicardController.GetAnalogOut(true, "An4Out").Value;
			set { _UnicardController.GetAnalogOut(true, "An4Out").SetValue(value); }
		}

		public bool An5Out
		{
			get => _UnicardController.GetAnalogOut(true, "An5Out").Value;
			set { _UnicardController.GetAnalogOut(true, "An5Out").SetValue(value); }
		}

		#endregion

		/// <summary>
		/// Both DAC values are bytes, 0 to 255, and are delegated to the ProportionalValve instead
		/// of being looked up by name.
		/// </summary>
		public byte DilutionValveDAC {
            get => _ProportionalValve.DilutionValveDAC;
            set { _ProportionalValve.DilutionValveDAC = value; }
        }

        /// <summary>
        /// Solenoid outputs follow the same by-name pattern, through GetSolenoid instead of
        /// GetAnalogOut.
        /// </summary>
        public bool EvacControlValve {
            get => _UnicardController.GetSolenoid("EvacControlValve").Value;
            set { _UnicardController.GetSolenoid("EvacControlValve").SetValue(value); }
        }

        public bool EvacReservoir {
            get => _UnicardController.GetSolenoid("EvacReservoir").Value;
            set { _UnicardController.GetSolenoid("EvacReservoir").SetValue(value); }
        }


        public bool GCSplitValve {
            get => _UnicardController.GetSolenoid("GCSplitValve").Value;
            set { _UnicardController.GetSolenoid("GCSplitValve").SetValue(value); }
        }

        public bool InjectGas {
            get => _UnicardController.GetSolenoid("InjectGas").Value;
            set { _UnicardController.GetSolenoid("InjectGas").SetValue(value); }
        }


        public bool MasterCryoValve {
            get => _UnicardController.GetSolenoid("MasterCryoValve").Value;
            set { _UnicardController.GetSolenoid("MasterCryoValve").SetValue(value); }
        }

        public bool PressureFillGasValve {
            get => _UnicardController.GetSolenoid("PressureFillGasValve").Value;
            set { _UnicardController.GetSolenoid("PressureFillGasValve").SetValue(value); }
        }

        public byte ProportionalValveDAC {
            get => _ProportionalValve.ProportionalValveDAC;
            set { _ProportionalValve.ProportionalValveDAC = value; }
        }

        public bool PumpIsoValve {
            get => _UnicardController.GetSolenoid("PumpIsoValve").Value;
            set { _UnicardController.GetSolenoid("PumpIsoValve").SetValue(value); }
        }

        public bool ResIsoValve {
            get => _UnicardController.GetSolenoid("ResIsoValve").Value;
            set { _UnicardController.GetSolenoid("ResIsoValve").SetValue(value); }
        }

        public bool Unused4v4 {
            get => _UnicardController.GetSolenoid("Unused4v4").Value;
            set { _UnicardController.GetSolenoid("Unused4v4").SetValue(value); }
        }

        public bool C2McctsFan {
            get => _UnicardController.GetSolenoid("C2McctsFan").Value;
            set { _UnicardController.GetSolenoid("C2McctsFan").SetValue(value); }
        }

        public bool Unused6v3 {
            get => _UnicardController.GetSolenoid("Unused6v3").Value;
            set { _UnicardController.GetSolenoid("Unused6v3").SetValue(value); }
        }

        public bool C2Fan {
            get => _UnicardController.GetSolenoid("C2Fan").Value;
            set { _UnicardController.GetSolenoid("C2Fan").SetValue(value); }
        }

		/// <summary>
		/// Drives InjectGas and GCSplitValve together; these are the same two outputs that
		/// TurnOffAllValvesExceptFocuserBakeOut leaves untouched.
		/// </summary>
		internal void SetFocuserBake(bool value)
		{
			InjectGas = value;
			GCSplitValve = value;
		}

		/// <summary>
		/// Clears every solenoid, the three named analog outs and all six Cts outputs; An4Out,
		/// An5Out and the two DAC values are left as they are.
		/// </summary>
		internal void TurnOffAllValves() {
            ResIsoValve = false;
            PumpIsoValve = false;
            InjectGas = false;
            Unused4v4 = false;

            EvacControlValve = false;
            PressureFillGasValve = false;
            C2McctsFan = false;
            MasterCryoValve = false;

            GCSplitValve = false;
            EvacReservoir = false;
            Unused6v3 = false;
            C2Fan = false;
			M1BakeOut = false;
			M1DesorbIn = false;
			M2DesorbIn = false;

			CtsEvacControlValve = false;
			CtsEvacReservoir = false;
			CtsLoopFlush = false;
			CtsPressureFillGasValve = false;
			CtsPumpIsoValve = false;
			CtsResIsoValve = false;
		}

		/// <summary>
		/// Same list as TurnOffAllValves minus InjectGas and GCSplitValve, so a focuser bake
		/// started with SetFocuserBake(true) keeps its outputs on.
		/// </summary>
		internal void TurnOffAllValvesExceptFocuserBakeOut()
		{
			ResIsoValve = false;
			PumpIsoValve = false;
			Unused4v4 = false;

			EvacControlValve = false;
			PressureFillGasValve = false;
			C2McctsFan = false;
			MasterCryoValve = false;

			EvacReservoir = false;
			Unused6v3 = false;
			C2Fan = false;
			M1BakeOut = false;
			M1DesorbIn = false;
			M2DesorbIn = false;

			CtsEvacControlValve = false;
			CtsEvacReservoir = false;
			CtsLoopFlush = false;
			CtsPressureFillGasValve = false;
			CtsPumpIsoValve = false;
			CtsResIsoValve = false;
		}

		/// <summary>
		/// Clears only the outputs grouped under one card type: four for Four, four for Five, and
		/// nine for Six, including An4Out and An5Out. The Cts outputs belong to none of the cases,
		/// and any other enum value changes nothing.
		/// </summary>
		internal void TurnOffValves(UnicardTypes unicardTypes) {
            switch (unicardTypes) {
                case UnicardTypes.Four:
                    ResIsoValve = false;
                    PumpIsoValve = false;
                    InjectGas = false;
                    Unused4v4 = false;
                    break;

                case UnicardTypes.Five:
                    EvacControlValve = false;
                    PressureFillGasValve = false;
                    C2McctsFan = false;
                    MasterCryoValve = false;
                    break;

                case UnicardTypes.Six:
                    GCSplitValve = false;
                    EvacReservoir = false;
                    Unused6v3 = false;
					C2Fan = false;
					M1BakeOut = false;
					M1DesorbIn = false;
					M2DesorbIn = false;
					An4Out = false;
					An5Out = false;
					break;
            }
        }
		#endregion

		#region CTS
		/// <summary>
		/// The Cts outputs are analog outs read and written as booleans, like the Six Pack ones;
		/// both TurnOffAllValves helpers clear them, but TurnOffValves does not.
		/// </summary>
		public bool CtsEvacControlValve
		{
			get => _UnicardController.GetAnalogOut(true, "CtsEvacControlValve").Value;
			set { _UnicardController.GetAnalogOut(true, "CtsEvacControlValve").SetValue(value); }
		}

		public bool CtsPressureFillGasValve
		{
			get => _UnicardController.GetAnalogOut(true, "CtsPressureFillGasValve").Value;
			set { _UnicardController.GetAnalogOut(true, "CtsPressureFillGasValve").SetValue(value); }
		}

		public bool CtsPumpIsoValve
		{
			get => _UnicardController.GetAnalogOut(true, "CtsPumpIsoValve").Value;
			set { _UnicardController.GetAnalogOut(true, "CtsPumpIsoValve").SetValue(value); }
		}

		public bool CtsResIsoValve
		{
			get => _UnicardController.GetAnalogOut(true, "CtsResIsoValve").Value;
			set { _UnicardController.GetAnalogOut(true, "CtsResIsoValve").SetValue(value); }
		}

		public bool CtsEvacReservoir
		{
			get => _UnicardController.GetAnalogOut(true, "CtsEvacReservoir").Value;
			set { _UnicardController.GetAnalogOut(true, "CtsEvacReservoir").SetValue(value); }
		}

		public bool CtsLoopFlush
		{
			get => _UnicardController.GetAnalogOut(true, "CtsLoopFlush").Value;
			set { _UnicardController.GetAnalogOut(true, "CtsLoopFlush").SetValue(value); }
		}

		#endregion
	}
}
