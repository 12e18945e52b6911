/*
 * Flushes the sample path with sample, after Start optionally sends the sample to a position or
 * into the E7650 oven. A zero sample volume makes both Start and Tick finish immediately. Volumes
 * of 5 or more use Reservoir for trays A, B, O, C, D, P and F, and the stream-select position for
 * other trays. Volumes from 1 to under 5 use stream select with the trap valve off, and smaller
 * volumes set no valves. The flush then opens EvacControlValve for SamplePreflushDuration seconds.
 */
using System;
using Belrador.Common.Modules.Process;
using Belrador.Logging;
using Brivabex.Infrastructure.Directories;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Interfaces;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Ctd.Process;
using Brivabex.Modules.Ctd.Process.Parameters;

namespace Brivabex.Modules.Ctd.Process.Steps
{
	internal sealed class S19_SampleFlushB : CtdStepBase
	{
		/// <summary>
		/// Set only after a successful MoveToOven. While it is true with a heated method, Tick sets
		/// the oven heater and setpoint and then stops without flushing.
		/// </summary>
		public bool IsSampleInOven = false;

		public S19_SampleFlushB(CoreBase core, CtdParameters parameters) : base(core, parameters, "19")
		{
			GroupId = "19";
		}

		protected override bool Finish()
		{
			RecordEndOfStepData();
			Valves.TurnOffValves(UnicardTypes.Six);
			Valves.TurnOffValves(UnicardTypes.Five);
			Valves.TurnOffValves(UnicardTypes.Four);
			return base.Finish();
		}

		protected override bool Start()
		{
			// For zero volume, tray T, and heated trays A or B, base.Start is not called. In the
			// last two cases the result is that of the move call.
			if (SequenceItem.SampleVolume == 0) return true;

			if (SequenceItem.Tray == TrayTypes.T)
			{
				return GotoSamplePosition(this.Method.IsSampleHeated);
			}
			if ((SequenceItem.Tray == TrayTypes.A || SequenceItem.Tray == TrayTypes.B) && this.Method.IsSampleHeated)
			{
				return MoveToOven();
			}

			return base.Start();
		}

		protected override void Tick()
		{
			Valves.MasterCryoValve = false;

			if (SequenceItem.SampleVolume == 0)
			{
				StopTimer();
				return;
			}

			if (SequenceItem.SampleVolume >= 5)
			{
				if (SequenceItem.Tray == TrayTypes.A || SequenceItem.Tray == TrayTypes.B || SequenceItem.Tray == TrayTypes.O ||
					SequenceItem.Tray == TrayTypes.C || SequenceItem.Tray == TrayTypes.D || SequenceItem.Tray == TrayTypes.P ||
					SequenceItem.Tray == TrayTypes.F)
				{
					if (!SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.Reservoir, TrapValvePositions.M1M2, LoopValvePositions.Off)) return;
				}
				else
				{
					if (!SetValvesAndGetSuccess(GetStreamSelectPosition(), TrapValvePositions.M1M2, LoopValvePositions.Off)) return;
				}
			}
			else if (SequenceItem.SampleVolume >= 1)
			{
				if (!SetValvesAndGetSuccess(GetStreamSelectPosition(), TrapValvePositions.Off, LoopValvePositions.Off)) return;
			}
			Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetSetpoint(this.Method.Trap2DesorbTemperature);
			Instrument.Instrument7200.TemperatureZones.CryoTrap3.Controller.SetSetpoint(this.Method.Trap3TrappingTemperature);

			if (this.Method.IsExtendedGCSplitValveEnabled)
				Valves.GCSplitValve = true;

			if (IsSampleInOven && this.Method.IsSampleHeated)
			{
				Instrument.Instrument7650.TemperatureZones.Oven.Controller.SetHeaterMax(200);
				Instrument.Instrument7650.TemperatureZones.Oven.Controller.SetSetpoint(this.Method.OvenTemperature);
			}
			else if (Instrument.Instrument7650.Locations.IsPosition("F2"))
			{
				StopTimer();
				return;
			}
			else if (this.Elapsed.TotalSeconds < this.Method.SamplePreflushDuration)
			{
				Valves.EvacControlValve = true;
				SetStatus("Flushing with Sample");
				return;
			}
			else
			{
				Valves.EvacControlValve = false;
			}

			StopTimer();

		}

		/// <summary>
		/// Acts only when inlet one is a communicating E7650 and the method heats the sample; in
		/// every other case it returns true without moving. A failed move is logged, raised as an
		/// error, and returns false.
		/// </summary>
		bool MoveToOven()
		{
			if (this.Configuration.InletOneValue == InletTypes.E7650)
			{
				if (this.Method.IsSampleHeated && Instrument.Communication.Is7650Communicating)
				{
					SetStatus("Moving Sample to Oven");
					try
					{
						Instrument.Instrument7650.RobotCommands.MoveToOven(SequenceItem.PositionName);
						IsSampleInOven = true;
					}
					catch (Exception ex)
					{
						DebugLog.WriteToLog(Paths.Current.Logs, ex, "");
						SetError(ex.Message, true);
						return false;
					}
				}
			}
			return true;
		}
	}
}
