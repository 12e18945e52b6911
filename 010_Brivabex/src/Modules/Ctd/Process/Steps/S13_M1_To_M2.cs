/*
 * Transfers sample from M1 to M2 by metered flow from the reservoir, run as a state machine across
 * Tick calls. Every Tick first sets the valves, the trap heaters and the M1 bulkhead, and returns
 * while the bulkhead is more than 10 below its trapping temperature. It then feeds a reservoir
 * pressure sample to FlowController and acts on _CurrentOperation. The states go Nothing (optional
 * evacuation), Stablizing (6 seconds), FlowStarting, Flowing until FlowController.Volume reaches
 * M1M2Volume, and FlowEnding. The last state, Finishing, stops the timer. On timeout the flow is
 * shut down and an error carrying pressures and voltages is raised.
 */
using System;
using System.Windows.Forms;
using Belrador.Common.Data.E7200.Enums;
using Belrador.Common.Modules.Process;
using Belrador.SL2.Interfaces;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Events;
using Brivabex.Infrastructure.Extensions;
using Brivabex.Infrastructure.Interfaces;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Ctd.Process;
using Brivabex.Modules.Ctd.Process.Parameters;
using Belrador.MVVM.Commands;
using Belrador.SL2.Models.Base;

namespace Brivabex.Modules.Ctd.Process.Steps
{
	internal sealed class S13_M1_To_M2 : CtdStepBase
	{
		private enum CurrentOperation
		{
			Nothing,
			Preflush,
			Stablizing,
			FlowStarting,
			Flowing,
			FlowEnding,
			Finishing
		}

		/// <summary>
		/// Advances at most one state per Tick; Start does not touch it, so it keeps its value from
		/// construction onward.
		/// </summary>
		private CurrentOperation _CurrentOperation = CurrentOperation.Nothing;
		/// <summary>
		/// Moment the Stablizing state began; it is compared with DateTime.Now for the 6-second
		/// wait.
		/// </summary>
		private DateTime _DT;
		/// <summary>
		/// Loaded in FlowStarting from the configuration and passed to FlowController.StartFlowing.
		/// </summary>
		private byte _StartingPVDac;
		private double _TargetFlowRate;
		/// <summary>
		/// Set in Start from M1M2Volume. It is both the flow target and an input to
		/// IsEvacuatingReservoirNecessary.
		/// </summary>
		private double _TargetVolume;

		public S13_M1_To_M2(CoreBase core, CtdParameters parameters) : base(core, parameters, "13")
		{
		}

		protected override bool Finish()
		{
			RecordEndOfStepData();

			if (this.Method.IsFocuserBakeOutEnabled)
			{
				Valves.TurnOffAllValvesExceptFocuserBakeOut();
			}
			else
			{
				Valves.TurnOffAllValves();
			}

			return base.Finish();
		}

		protected override bool Start()
		{
			_TargetVolume = this.Method.M1M2Volume;

			return base.Start();
		}

		/// <summary>
		/// Shuts the flow down and calls Finish before reporting, so the valves are closed when the
		/// error is raised. The message gives system and reservoir pressures to two decimals,
		/// followed by the stream, trap and loop voltage readings.
		/// </summary>
		protected override void OnTimeOut()
		{
			base.OnTimeOut();
			FlowEnding();
			Finish();
			var message = string.Format("SSV: {0} TV: {1} LV: {2}", VoltageSensors.Stream.Value, VoltageSensors.Trap.Value, VoltageSensors.Loop.Value);
			SetError(
					string.Format("M1M2 Timed Out. End Sys: {0}. End Res:{1}. {2}",
							PressureSensors.System.Value.ToString("N2"),
							PressureSensors.Reservoir.Value.ToString("N2"),
							message),
					true);
		}

		protected override void Tick()
		{
			Valves.MasterCryoValve = true;

			if (!SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.Reservoir, TrapValvePositions.M1M2, LoopValvePositions.Inline)) return;
			ControlTrap1();
			ControlHeater2(this.Method.Trap2M1M2Temperature, 25, 2, 2);
			Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetHeaterMax(75);
			Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetSetpoint(this.Method.BulkHead1DesorbTemperature);


			// The setpoint above is the desorb temperature, while this wait compares against
			// BulkHead1TrappingTemperature. Example: trapping 60 with a reading of 45 gives 50 >
			// 45, so the step waits.
			if (this.Method.BulkHead1TrappingTemperature - 10 > Instrument.Instrument7200.TemperatureZones.M1BulkHead.Value)
			{
				SetStatus("Waiting for M1 Bulkhead");
				return;
			}
			// With a positive step-13 bake-out duration, InjectGas and GCSplitValve are held open
			// for that many minutes from TimerStartTime and closed on every Tick afterward. A zero
			// or negative duration leaves both valves untouched.
			if (this.Method.Trap3Step13BakeOutDuration > 0)
			{
				var elapased = DateTime.Now.Subtract(TimerStartTime).TotalMinutes;
				if (elapased < this.Method.Trap3Step13BakeOutDuration)
				{
					Valves.InjectGas = true;
					Valves.GCSplitValve = true;
				}
				else
				{
					Valves.InjectGas = false;
					Valves.GCSplitValve = false;
				}
			}


			// Runs on every Tick that passes the bulkhead wait, in every state, not only while
			// flowing.
			FlowController.TakeReservoirPressureSamples(PressureSensors.Reservoir.Value);

			switch (_CurrentOperation)
			{
				#region Nothing
				case CurrentOperation.Nothing:
					// Evacuation is skipped when the target volume is 100 or less and reservoir
					// pressure is 9 or less. Otherwise the state stays at Nothing for as long as
					// IsEvacuatingReservoir(false) returns true.
					if (IsEvacuatingReservoirNecessary())
						if (IsEvacuatingReservoir(false)) return;

					Valves.EvacReservoir = false;
					_DT = DateTime.Now;
					_CurrentOperation = CurrentOperation.Stablizing;
					return;
				#endregion

				#region Stabilizing
				case CurrentOperation.Stablizing:

					Valves.EvacReservoir = false;
					if (DateTime.Now.Subtract(_DT).TotalSeconds < 6)
					{
						SetStatus("Stabilizing");
						return;
					}
					_CurrentOperation = CurrentOperation.FlowStarting;
					return;
				#endregion

				#region FlowStarting
				case CurrentOperation.FlowStarting:
					Valves.EvacReservoir = false;

					_TargetFlowRate = this.Method.M1M2TrappingFlowRate;
					_StartingPVDac = this.Parameters.Configuration.M1M2FlowPVStartingDAC;

					// StartFlow runs first, and then FlowController receives the target rate,
					// volume, starting DAC, the current reservoir and system pressures, and 10.
					StartFlow();
					SetStatus("Flow starting");
					FlowController.StartFlowing(
						_TargetFlowRate,
						_TargetVolume,
						_StartingPVDac, 0,
						PressureSensors.Reservoir.Value,
						PressureSensors.System.Value,
						10);

					_CurrentOperation = CurrentOperation.Flowing;
					return;
				#endregion

				#region Flowing
				case CurrentOperation.Flowing:
					Valves.EvacReservoir = false;

					// While the volume is below target, each Tick takes the proportional valve DAC
					// from FlowController. Once Volume reaches _TargetVolume the state changes,
					// and the next Tick ends the flow.
					if (FlowController.Volume < _TargetVolume)
					{
						Valves.ProportionalValveDAC = FlowController.GetProportionalValveDAC();
						SetStatus(string.Format("M1 M2 Flowing {0}", FlowController.VolumeStatus));
					}
					else
					{
						_CurrentOperation = CurrentOperation.FlowEnding;
					}
					return;
				#endregion

				#region FlowEnding
				case CurrentOperation.FlowEnding:
					// The last DAC is saved as M1M2PVEndingDAC before FlowEnding resets the valve
					// to 0.
					this.Parameters.M1M2PVEndingDAC = Valves.ProportionalValveDAC;
					SetStatus("M1 M2 Finished Flowing");
					FlowEnding();
					_CurrentOperation = CurrentOperation.Finishing;
					return;
				#endregion

				#region Finishing
				case CurrentOperation.Finishing:
					break;
					#endregion
			}

			StopTimer();
		}

		/// <summary>
		/// Stops FlowController and records M1M2 flow data before calling Clear, then zeros the
		/// proportional valve DAC and calls StopFlow. Both the FlowEnding state and OnTimeOut use
		/// it.
		/// </summary>
		private void FlowEnding()
		{
			FlowController.StopFlowing();
			RecordFlowRateData(FlowTypes.M1M2);
			FlowController.Clear();
			Valves.ProportionalValveDAC = 0;
			StopFlow();
		}

		/// <summary>
		/// Picks Trap1 heater arguments by desorb temperature band. At 100 or more, a gap of over
		/// 25 between setpoint and reading uses 175. Example: desorb 150 with a reading of 110
		/// gives a gap of 40 and uses 175, while a reading of 130 gives a gap of 20 and uses 100,
		/// 7, 7. The bands starting at 50 and 20 use 70 and 20, 6, -2, and anything below 20 uses
		/// 10, 6, -2.
		/// </summary>
		private void ControlTrap1()
		{
			if (this.Method.Trap1DesorbTemperature >= 130)
			{
				if (this.Method.Trap1DesorbTemperature > 0 & (this.Method.Trap1DesorbTemperature - Instrument.Instrument7200.TemperatureZones.Trap1.Value) > 25)
				{
					ControlHeater1(this.Method.Trap1DesorbTemperature, 175);
				}
				else
				{
					ControlHeater1(this.Method.Trap1DesorbTemperature, 100, 7, 7);
				}
			}
			else if (this.Method.Trap1DesorbTemperature >= 100)
			{
				if (this.Method.Trap1DesorbTemperature > 0 & (this.Method.Trap1DesorbTemperature - Instrument.Instrument7200.TemperatureZones.Trap1.Value) > 25)
				{
					ControlHeater1(this.Method.Trap1DesorbTemperature, 175);
				}
				else
				{
					ControlHeater1(this.Method.Trap1DesorbTemperature, 50);
				}
			}
			else if (this.Method.Trap1DesorbTemperature >= 50)
			{
				ControlHeater1(this.Method.Trap1DesorbTemperature, 70);
			}
			else if (this.Method.Trap1DesorbTemperature >= 20)
			{
				ControlHeater1(this.Method.Trap1DesorbTemperature, 20, 6, -2);
			}
			else
			{
				ControlHeater1(this.Method.Trap1DesorbTemperature, 10, 6, -2);
			}
		}

		private bool IsEvacuatingReservoirNecessary()
		{
			if (_TargetVolume <= 100 && PressureSensors.Reservoir.Value <= 9)
			{
				return false;
			}
			return true;
		}
	}
}
