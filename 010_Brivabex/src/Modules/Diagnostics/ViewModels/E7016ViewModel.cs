/*
 * Diagnostic view model for up to three rotary sampler inlets and a 7032 attachment on inlet one,
 * built over a shared Instrument model. The internal constructor stores the instrument and calls
 * Initialize, which creates a ConfigurationSub, hooks its PropertyChanged, builds three
 * temperature-zone view models and binds every command to a private Execute method. Whenever the
 * sub-configuration changes, the tower visibility flags, display names, 7016D flags and 7032
 * visibility are recomputed from its three inlet values. Commands act on the instrument: they move
 * inlets to positions, step a 7016D, set pressure or vacuum valves, switch the 7032 valve and
 * solenoid, and send heater setpoints. Dispose unhooks the event and disposes the objects this
 * view model created.
 */
using Belrador.Common.Modules.Navigation.LeftNavBar.ViewModels;
using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.Base;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7016D;
using Belrador.Instruments.AutoSamplers.Rotary.ViewModels;
using Belrador.MVVM.Commands;
using Brivabex.Infrastructure.Extensions;
using Brivabex.Models.Instruments;
using Brivabex.Modules.Configuration.ViewModels;
using Prism.Events;
using System;
using System.ComponentModel;

namespace Brivabex.Modules.Diagnostics.ViewModels
{
	/// <summary>
	/// Diagnostics page toggled from the left navigation bar; apart from the derived inlet flags
	/// and display strings, everything it shows or changes lives on the instrument model.
	/// </summary>
	public class E7016ViewModel : LeftNavViewToggleViewModelBase
	{
		#region Fields

		private string                 _InletOneValue;
		private string                 _InletThreeValue;
		private string                 _InletTwoValue;
		/// <summary>
		/// Shared instrument model that every command and the Inlet properties go through; it stays
		/// null when the parameterless constructor is used.
		/// </summary>
		private Instrument             _Instrument;
		private bool                   _Is7032Visible;
		private bool                   _IsTower1Visible;
		private bool                   _IsTower2Visible;
		private bool                   _IsTower3Visible;
		private bool                   _IsTowerOne7016D;
		private bool                   _IsTowerThree7016D;
		private bool                   _IsTowerTwo7016D;
		/// <summary>
		/// Source of the three inlet selections and of the 7200 type that picks CTS or standard
		/// valves; created in Initialize and disposed here.
		/// </summary>
		private ConfigurationSub       _SubConfig;
		/// <summary>
		/// Guards Dispose so the unhooking and child disposal run only once.
		/// </summary>
		private bool                   _Disposed;
		#endregion

		//****************************************************************************

		#region Constructor(s)

		public E7016ViewModel() : base(null)
		{
			// Both branches leave the object bare: this constructor sets no instrument,
			// sub-configuration or commands, so every command property stays null.
			if (IsDesignTime)
			{
				return;
			}
		}

		internal E7016ViewModel(IEventAggregator eventAggregator, Instrument instrumentInternalModel) : base(eventAggregator)
		{
			// At design time neither the instrument nor Initialize is applied, so the instance
			// ends up like one made by the parameterless constructor.
			if (IsDesignTime)
				return;
			_Instrument = instrumentInternalModel;
			Initialize();
		}
		#endregion

		//****************************************************************************

		#region Commands

		public BelradorCommand GoToPosition7032Command
		{
			get;
			private set;
		}

		public BelradorCommand GotoPositionTower1Command
		{
			get;
			private set;
		}

		public BelradorCommand GotoPositionTower2Command
		{
			get;
			private set;
		}

		public BelradorCommand GotoPositionTower3Command
		{
			get;
			private set;
		}
		public BelradorCommand ManualPressurizeCommand
		{
			get;
			private set;
		}

		public BelradorCommand ManualTowerControlNegativeCommand
		{
			get;
			private set;
		}

		public BelradorCommand ManualTowerControlPositiveCommand
		{
			get;
			private set;
		}

		public BelradorCommand ManualVacuumCommand
		{
			get;
			private set;
		}

		public BelradorCommand Set7032TwoPositionValveCommand
		{
			get;
			private set;
		}

		public BelradorCommand ToggleSolenoid1Command
		{
			get;
			private set;
		}

		public BelradorCommand Tower1TC1TestCommand
		{
			get;
			private set;
		}

		public BelradorCommand Tower1TC3TestCommand
		{
			get;
			private set;
		}

		public BelradorCommand Tower1TC4TestCommand
		{
			get;
			private set;
		}

		public BelradorCommand Tower2TC1TestCommand
		{
			get;
			private set;
		}

		public BelradorCommand Tower2TC3TestCommand
		{
			get;
			private set;
		}

		public BelradorCommand Tower2TC4TestCommand
		{
			get;
			private set;
		}




		public BelradorCommand Tower3TC1TestCommand
		{
			get;
			private set;
		}

		public BelradorCommand Tower3TC3TestCommand
		{
			get;
			private set;
		}

		public BelradorCommand Tower3TC4TestCommand
		{
			get;
			private set;
		}
		#endregion

		//****************************************************************************

		#region Properties

		public RotaryInstrumentBase Inlet1
		{
			// Read through the instrument on each access rather than stored, so it follows
			// whatever sampler the instrument holds in that slot.
			get
			{
				return _Instrument.RotaryAutoSamplers.Inlet1;
			}
		}

		/// <summary>
		/// Created in Initialize and owned by this view model, unlike Inlet1 itself, which belongs
		/// to the instrument.
		/// </summary>
		public RotaryTemperatureZonesViewModel Inlet1TemperatureZones
		{
			get;
			private set;
		}

		public RotaryInstrumentBase Inlet2
		{
			get
			{
				return _Instrument.RotaryAutoSamplers.Inlet2;
			}
		}

		public RotaryTemperatureZonesViewModel Inlet2TemperatureZones
		{
			get;
			private set;
		}

		public RotaryInstrumentBase Inlet3
		{
			get
			{
				return _Instrument.RotaryAutoSamplers.Inlet3;
			}
		}

		public RotaryTemperatureZonesViewModel Inlet3TemperatureZones
		{
			get;
			private set;
		}

		public string InletOneValue
		{
			get
			{
				return _InletOneValue;
			}

			set
			{
				SetProperty(ref _InletOneValue, value, nameof(InletOneValue));
			}
		}

		public string InletThreeValue
		{
			get
			{
				return _InletTwoValue;
			}

			set
			{
				SetProperty(ref _InletTwoValue, value, nameof(InletThreeValue));
			}
		}

		public string InletTwoValue
		{
			get
			{
				return _InletThreeValue;
			}

			set
			{
				SetProperty(ref _InletThreeValue, value, nameof(InletTwoValue));
			}
		}

		public bool Is7032Visible
		{
			get
			{
				return _Is7032Visible;
			}

			private set
			{
				SetProperty(ref _Is7032Visible, value, nameof(Is7032Visible));
			}
		}

		public bool IsTower1Visible
		{
			get
			{
				return _IsTower1Visible;
			}

			private set
			{
				SetProperty(ref _IsTower1Visible, value, nameof(IsTower1Visible));
			}
		}

		public bool IsTower2Visible
		{
			get
			{
				return _IsTower2Visible;
			}

			private set
			{
				SetProperty(ref _IsTower2Visible, value, nameof(IsTower2Visible));
			}
		}

		public bool IsTower3Visible
		{
			get
			{
				return _IsTower3Visible;
			}

			private set
			{
				SetProperty(ref _IsTower3Visible, value, nameof(IsTower3Visible));
			}
		}

		/// <summary>
		/// True when inlet one's configured sampler is a 7016D; it is set only from
		/// SubConfig_PropertyChanged.
		/// </summary>
		public bool IsTowerOne7016D
		{
			get
			{
				return _IsTowerOne7016D;
			}

			private set
			{
				SetProperty(ref _IsTowerOne7016D, value, nameof(IsTowerOne7016D));
			}
		}

		public bool IsTowerThree7016D
		{
			get
			{
				return _IsTowerThree7016D;
			}

			private set
			{
				SetProperty(ref _IsTowerThree7016D, value, nameof(IsTowerThree7016D));
			}
		}

		public bool IsTowerTwo7016D
		{
			get
			{
				return _IsTowerTwo7016D;
			}

			private set
			{
				SetProperty(ref _IsTowerTwo7016D, value, nameof(IsTowerTwo7016D));
			}
		}
		#endregion

		//****************************************************************************

		#region Methods

		private void SubConfig_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Every property change on the sub-configuration, whatever e.PropertyName holds,
			// recomputes all ten derived values from the three inlet selections.
			IsTower1Visible = _SubConfig.InletOneValue.IsTower();
			IsTower2Visible = _SubConfig.InletTwoValue.IsTower();
			IsTower3Visible = _SubConfig.InletThreeValue.IsTower();

			InletOneValue = _SubConfig.InletOneValue.GetDisplayName();
			InletTwoValue = _SubConfig.InletTwoValue.GetDisplayName();
			InletThreeValue = _SubConfig.InletThreeValue.GetDisplayName();

			IsTowerOne7016D = _SubConfig.InletOneValue.Is7016D();
			IsTowerTwo7016D = _SubConfig.InletTwoValue.Is7016D();
			IsTowerThree7016D = _SubConfig.InletThreeValue.Is7016D();

			// Only inlet one's selection decides 7032 visibility, matching the 7032 position
			// command, which drives Inlet1.
			Is7032Visible = _SubConfig.InletOneValue.Is7032();
		}

		private bool GetBoolParameter(object arg)
		{
			// Parses the argument's text: a boxed true or the string "true" in any letter case
			// gives true; null, "yes", "1" or any other unparsable text gives false.
			if (arg == null) return false;

			return bool.TryParse(arg.ToString(), out var argumentValue) ? argumentValue : false;
		}

		private void GoToPosition7032CommandExecute(object arg)
		{
			// A null argument is ignored; otherwise it must be an E7032Positions value, and any
			// exception from the cast or the instrument calls is discarded by the catch below.
			if (arg == null)
				return;

			try
			{
				var position = (E7032Positions)arg;

				// The enum member's name picks the stream path: names beginning with One select
				// eight-port stream position 5, names beginning with Two select position 6, and
				// any other name sends nothing.
				if (position.ToString().StartsWith("One"))
				{
					// The rotary valve controller is reset before the stream position is set, and
					// the move on inlet one follows only after both.
					_Instrument.Instrument7200.RotaryValveController.Reset();
					_Instrument.Instrument7200.RotaryValveController.SetStreamValvePosition(Belrador.IMS.Enums.EightPortValvePositions.Position5);
					// The 7032 position is mapped to its matching 7016 position by an extension
					// method, then sent to inlet one.
					Inlet1.GotoPosition(position.GetE7016PositionFromE7032Position());
				}
				else if (position.ToString().StartsWith("Two"))
				{
					_Instrument.Instrument7200.RotaryValveController.Reset();
					_Instrument.Instrument7200.RotaryValveController.SetStreamValvePosition(Belrador.IMS.Enums.EightPortValvePositions.Position6);
					Inlet1.GotoPosition(position.GetE7016PositionFromE7032Position());
				}
			}
			catch
			{
			}
		}

		private void GotoPositionTower1CommandExecute(object arg)
		{
			if (arg == null)
				return;

			try
			{
				// Unknown is skipped so no move is sent for an unset selection; an argument that
				// is not an E7016Positions throws in the cast and is swallowed by the catch.
				var position = (E7016Positions)arg;
				if (position != E7016Positions.Unknown)
					Inlet1.GotoPosition(position);
			}
			catch
			{
			}
		}

		private void GotoPositionTower2CommandExecute(object arg)
		{
			if (arg == null)
				return;

			try
			{
				// Same rule as tower 1, applied to the sampler in the instrument's second inlet
				// slot.
				var position = (E7016Positions)arg;
				if (position != E7016Positions.Unknown)
					Inlet2.GotoPosition(position);
			}
			catch
			{
			}
		}

		private void GotoPositionTower3CommandExecute(object arg)
		{
			if (arg == null)
				return;

			try
			{
				// Same rule as tower 1, applied to the sampler in the third inlet slot.
				var position = (E7016Positions)arg;
				if (position != E7016Positions.Unknown)
					Inlet3.GotoPosition(position);
			}
			catch
			{
			}
		}

		private void Initialize()
		{
			// The sub-configuration must exist before SubscribeToEvents, which skips the hook when
			// _SubConfig is null; with these two steps swapped the inlet flags would never update.
			_SubConfig = new ConfigurationSub(EventAggregator);

			SubscribeToEvents();

			// One zone view model per inlet; all three are disposed in Dispose along with the
			// sub-configuration.
			Inlet1TemperatureZones = new RotaryTemperatureZonesViewModel(EventAggregator, 7);
			Inlet2TemperatureZones = new RotaryTemperatureZonesViewModel(EventAggregator, 8);
			Inlet3TemperatureZones = new RotaryTemperatureZonesViewModel(EventAggregator, 9);


			// Each command is built from its Execute method alone; none of them is given a
			// can-execute check.
			ManualTowerControlPositiveCommand = new BelradorCommand(ManualTowerControlPositiveCommandExecute, false);
			ManualTowerControlNegativeCommand = new BelradorCommand(ManualTowerControlNegativeCommandExecute, false);
			ManualVacuumCommand = new BelradorCommand(ManualVacuumCommandExecute, false);
			ManualPressurizeCommand = new BelradorCommand(ManualPressurizeCommandExecute, false);

			GotoPositionTower1Command = new BelradorCommand(GotoPositionTower1CommandExecute, false);
			GotoPositionTower2Command = new BelradorCommand(GotoPositionTower2CommandExecute, false);
			GotoPositionTower3Command = new BelradorCommand(GotoPositionTower3CommandExecute, false);
			GoToPosition7032Command = new BelradorCommand(GoToPosition7032CommandExecute, false);

			ToggleSolenoid1Command = new BelradorCommand(ToggleSolenoid1Execute, false);

			Tower1TC1TestCommand = new BelradorCommand(Tower1TC1TestCommandExecute, false);
			Tower1TC3TestCommand = new BelradorCommand(Tower1TC3TestCommandExecute, false);
			Tower1TC4TestCommand = new BelradorCommand(Tower1TC4TestCommandExecute, false);

			Tower2TC1TestCommand = new BelradorCommand(Tower2TC1TestCommandExecute, false);
			Tower2TC3TestCommand = new BelradorCommand(Tower2TC3TestCommandExecute, false);
			Tower2TC4TestCommand = new BelradorCommand(Tower2TC4TestCommandExecute, false);



			Tower3TC1TestCommand = new BelradorCommand(Tower3TC1TestCommandExecute, false);
			Tower3TC3TestCommand = new BelradorCommand(Tower3TC3TestCommandExecute, false);
			Tower3TC4TestCommand = new BelradorCommand(Tower3TC4TestCommandExecute, false);

			Set7032TwoPositionValveCommand = new BelradorCommand(Set7032TwoPositionValveExecute, false);
		}

		private void SubscribeToEvents()
		{
			if (_SubConfig != null)
				_SubConfig.PropertyChanged += SubConfig_PropertyChanged;
		}

		private void UnsubscribeFromEvents()
		{
			if (_SubConfig != null)
				_SubConfig.PropertyChanged -= SubConfig_PropertyChanged;
		}

		private void ManualPressurizeCommandExecute(object arg)
		{
			// Nothing is sent unless the 7200 is communicating; the argument must be a boxed bool,
			// because this cast has no catch and throws on null or text.
			if (_Instrument.Communication.Is7200Communicating)
			{
				// The 7200 configuration decides which valve set is driven: CTS setups use the CTS
				// pressure fill valve, others the standard one.
				if (_SubConfig.E7200Value.UsesCtsValves())
				{
					_Instrument.Valves.CtsPressureFillGasValve = (bool)arg;
				}
				else
				{
					_Instrument.Valves.PressureFillGasValve = (bool)arg;
				}
			}
		}

		/// <summary>
		/// Handle the manual tower control negative command action
		/// </summary>
		/// <param name="arg">The index of the tower to control</param>
		private void ManualTowerControlNegativeCommandExecute(object arg)
		{
			if (arg == null)
				return;

			if (int.TryParse(arg.ToString(), out var argumentValue))
			{
				// The argument is an inlet index parsed from its text, for example "2" or 2; the
				// command acts only when the sampler at that index is an Instrument7016D and
				// otherwise does nothing.
				if (_Instrument.RotaryAutoSamplers[argumentValue] is Instrument7016D instrumentToUse)
					instrumentToUse.GoSteps7016((short)4300);
			}
		}

		/// <summary>
		/// Handle the manual tower control positive action
		/// </summary>
		/// <param name="arg">The index of the tower to control</param>
		private void ManualTowerControlPositiveCommandExecute(object arg)
		{
			if (arg == null)
				return;

			if (int.TryParse(arg.ToString(), out var argumentValue))
			{
				// Same index lookup and 7016D filter as the negative command, with the step count
				// of opposite sign.
				if (_Instrument.RotaryAutoSamplers[argumentValue] is Instrument7016D instrumentToUse)
					instrumentToUse.GoSteps7016((short)-4300);
			}
		}

		/// <summary>
		/// Handle the manual evacuate action
		/// </summary>
		/// <param name="arg">Bool to start or stop the evacuate</param>
		private void ManualVacuumCommandExecute(object arg)
		{
			if (_Instrument.Communication.Is7200Communicating)
			{
				// The pump isolation and evacuation control valves always take the same value, on
				// the CTS or standard set as the 7200 configuration decides; a null or non-bool
				// argument throws.
				if (_SubConfig.E7200Value.UsesCtsValves())
				{
					_Instrument.Valves.CtsPumpIsoValve = (bool)arg;
					_Instrument.Valves.CtsEvacControlValve = (bool)arg;
				}
				else
				{
					_Instrument.Valves.PumpIsoValve = (bool)arg;
					_Instrument.Valves.EvacControlValve = (bool)arg;
				}
			}
		}

		private void Set7032TwoPositionValveExecute(object arg)
		{
			if (arg == null)
				return;

			// The cast throws for an argument that is not an E7032ValvePositions; there is no
			// catch here.
			var position = (E7032ValvePositions)arg;

			if (position == E7032ValvePositions.Unknown)
				return;

			// Only One and Two act; any other member that is not Unknown falls through the switch
			// with no effect.
			switch (position)
			{
				case E7032ValvePositions.One: // load
					_Instrument.RotaryAutoSamplers.Instrument7032.SetLoadPosition();
					break;
				case E7032ValvePositions.Two: // inject
					_Instrument.RotaryAutoSamplers.Instrument7032.SetInjectPosition();
					break;
			}
		}

		private void ToggleSolenoid1Execute(object arg)
		{
			// The solenoid is set to the parsed value, not flipped from its current state; a
			// missing or unparsable argument sets it to false.
			var toToggle = GetBoolParameter(arg);

			// The write is skipped unless tower 1 is communicating.
			if (_Instrument.Communication.IsTower1Communicating)
				_Instrument.RotaryAutoSamplers.Instrument7032.Valves.Solenoid1 = toToggle;
		}

		private void Tower1TC1TestCommandExecute(object arg)
		{
			// TC1 maps to the rotary valve zone: true sends setpoint 75 with heater max 127
			// through the TurnHeaterOn defaults, and false calls TurnHeaterOff with setpoint 0.
			var toChangeTo = GetBoolParameter(arg);
			if (toChangeTo)
				TurnHeaterOn(Inlet1.TemperatureZones.RotaryValve);
			else
				TurnHeaterOff(Inlet1.TemperatureZones.RotaryValve);
		}

		private void Tower1TC3TestCommandExecute(object arg)
		{
			var toChangeTo = GetBoolParameter(arg);
			// TC3 maps to inlet one's transfer line zone.
			if (toChangeTo)
				TurnHeaterOn(Inlet1.TemperatureZones.TransferLine);
			else
				TurnHeaterOff(Inlet1.TemperatureZones.TransferLine);
		}

		private void Tower1TC4TestCommandExecute(object arg)
		{
			var toChangeTo = GetBoolParameter(arg);
			// TC4 maps to inlet one's sample zone.
			if (toChangeTo)
				TurnHeaterOn(Inlet1.TemperatureZones.Sample);
			else
				TurnHeaterOff(Inlet1.TemperatureZones.Sample);
		}

		private void Tower2TC1TestCommandExecute(object arg)
		{
			var toChangeTo = GetBoolParameter(arg);
			if (toChangeTo)
				TurnHeaterOn(Inlet2.TemperatureZones.RotaryValve);
			else
				TurnHeaterOff(Inlet2.TemperatureZones.RotaryValve);
		}

		private void Tower2TC3TestCommandExecute(object arg)
		{
			var toChangeTo = GetBoolParameter(arg);
			if (toChangeTo)
				TurnHeaterOn(Inlet2.TemperatureZones.TransferLine);
			else
				TurnHeaterOff(Inlet2.TemperatureZones.TransferLine);
		}

		private void Tower2TC4TestCommandExecute(object arg)
		{
			var toChangeTo = GetBoolParameter(arg);
			if (toChangeTo)
				TurnHeaterOn(Inlet2.TemperatureZones.Sample, 0);
			else
				TurnHeaterOff(Inlet2.TemperatureZones.Sample);
		}






		private void Tower3TC1TestCommandExecute(object arg)
		{
			var toChangeTo = GetBoolParameter(arg);
			if (toChangeTo)
				TurnHeaterOn(Inlet3.TemperatureZones.RotaryValve);
			else
				TurnHeaterOff(Inlet3.TemperatureZones.RotaryValve);
		}

		private void Tower3TC3TestCommandExecute(object arg)
		{
			var toChangeTo = GetBoolParameter(arg);
			if (toChangeTo)
				TurnHeaterOn(Inlet3.TemperatureZones.TransferLine);
			else
				TurnHeaterOff(Inlet3.TemperatureZones.TransferLine);
		}

		private void Tower3TC4TestCommandExecute(object arg)
		{
			var toChangeTo = GetBoolParameter(arg);
			// Inlet three's sample zone is also turned on with setpoint 0 and the default heater
			// max of 127.
			if (toChangeTo)
				TurnHeaterOn(Inlet3.TemperatureZones.Sample, 0);
			else
				TurnHeaterOff(Inlet3.TemperatureZones.Sample);
		}

		private void TurnHeaterOff(Belrador.SL2.Interfaces.ITemperatureZone<double> heater, double setPoint = 0)
		{
			// Turning off still passes a setpoint to the controller; it defaults to 0, and every
			// caller here uses that default.
			heater.Controller.TurnOffHeater(setPoint);
		}

		private void TurnHeaterOn(Belrador.SL2.Interfaces.ITemperatureZone<double> heater, double setPoint = 75, byte heaterMax = 127)
		{
			// Turning on sends only the setpoint and then the heater max limit; no other
			// controller call is made.
			heater.Controller.SetSetpoint(setPoint);
			heater.Controller.SetHeaterMax(heaterMax);
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			// A second call skips the unhooking and disposal but still reaches base.Dispose.
			if (!_Disposed)
			{
				if (disposing)
				{
					// Detaches the handler before the sub-configuration it listens to is disposed.
					UnsubscribeFromEvents();

					// The inlets belong to the instrument, which shuts them down; only this view
					// model's own zone view models are disposed.
					_SubConfig?.Dispose();
					Inlet1TemperatureZones?.Dispose();
					Inlet2TemperatureZones?.Dispose();
					Inlet3TemperatureZones?.Dispose();
				}

				_Disposed = true;
			}

			base.Dispose(disposing);
		}
	}
}
