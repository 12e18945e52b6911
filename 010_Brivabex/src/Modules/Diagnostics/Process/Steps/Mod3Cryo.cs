/*
 * Checks cooling of the third cryo zone, which the status text calls the focuser. Start records
 * CryoTrap3. Each Tick opens the master cryo valve, sets the valves and asks IsFocuserCooling
 * whether CryoTrap3 is still above -150. The timer stops once it is not. GenerateResults passes
 * when CryoTrap3 ends more than 20 degrees below its start.
 */
using Belrador.IMS.Enums;
using Belrador.SL2.Models.Base;
using Brivabex.Infrastructure.Enums;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Diagnostics.Infrastructure.Enums;
using Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Enums;
using Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Events;
using Brivabex.Modules.Diagnostics.Process.Parameters;
using Brivabex.Modules.Diagnostics.Process.Steps.Base;

namespace Brivabex.Modules.Diagnostics.Process.Steps
{
	internal sealed class Mod3Cryo : DiagnosticsStepBase<CryoResultEvent, CryoResultEventArgs>
	{
		double _Final;
		double? _Initial;

		public Mod3Cryo(CoreBase core, ProcessParameters parameters)
			: base(core, parameters, "Mod3Cryo")
		{
			_Final = 0;
		}

		protected override void GenerateResults()
		{
			_Final = this.Instrument.Instrument7200.TemperatureZones.CryoTrap3.Value;

			var status = StatusTypes.Failed;
			if (_Final < _Initial - 20)
				status = StatusTypes.Passed;

			string message = string.Format("Mod3 Status I: {1}C F: {2}C. Status: {0}", status.ToString(), _Initial.Value.ToString("N0"), _Final.ToString("N0"));
			CryoResultEventArgs result = new CryoResultEventArgs(status, CryoTypes.Cryo3, message);
			this.AddResult(result);
		}

		protected override bool Finish()
		{
			return base.Finish();
		}

		protected override bool Start()
		{
			_Initial = this.Instrument.Instrument7200.TemperatureZones.CryoTrap3.Value;
			return true;
		}

		protected override void Tick()
		{
			// This is set on every tick, before the valve check, so it is requested even while the
			// other valves are still moving.
			this.Valves.MasterCryoValve = true;
			if (!this.SetValvesAndGetSuccess(EightPortValvePositions.Two, TrapValvePositions.M1M2, LoopValvePositions.Inline))
				return;
			
			if (IsFocuserCooling(-150))
				return;

			this.StopTimer();
		}

		/// <summary>
		/// Writes the setpoint on every call. While the zone is above the setpoint, it raises
		/// heater-max and returns true. At or below the setpoint, it zeroes heater-max and returns
		/// false. For example, a reading of -120 against -150 keeps cooling.
		/// </summary>
		bool IsFocuserCooling(double setpoint)
		{
			this.Instrument.Instrument7200.TemperatureZones.CryoTrap3.Controller.SetSetpoint(setpoint);
			if (this.Instrument.Instrument7200.TemperatureZones.CryoTrap3.Value > setpoint)
			{
				this.SetStatus(string.Format("Focuser {0} ({1})", this.Instrument.Instrument7200.TemperatureZones.CryoTrap3.Value.ToString("N0"), setpoint));
				this.Instrument.Instrument7200.TemperatureZones.CryoTrap3.Controller.SetHeaterMax(0xFF);
				return true;
			}

			this.Instrument.Instrument7200.TemperatureZones.CryoTrap3.Controller.SetHeaterMax(0x00);
			return false;
		}
	}
}
