/*
 * Holds Trap1 at its preheat temperature before the M1 transfer, with the flush valve path set and
 * the reservoir evacuating. Each Tick opens the master cryo valve, sets the flush valve positions
 * and calls IsEvacuatingReservoir(true). It then drives both trap heaters and returns early while
 * Trap1 is more than 10 below its preheat setpoint. Cryo-free methods skip the heating and stop at
 * once. Finish records end-of-step data and closes the valves, leaving the focuser bake-out valve
 * alone when that option is on.
 */
using Belrador.Common.Modules.Process;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Interfaces;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Ctd.Process;
using Brivabex.Modules.Ctd.Process.Parameters;
using Belrador.SL2.Interfaces;

namespace Brivabex.Modules.Ctd.Process.Steps
{
	internal sealed class S12_PreHeat_M1 : CtdStepBase
	{
		public S12_PreHeat_M1(CoreBase core, CtdParameters parameters) : base(core, parameters, "12")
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

		protected override void Tick()
		{
			Valves.MasterCryoValve = true;

			// Nothing below runs until SetValvesAndGetSuccess reports that the valve positions
			// were set.
			if (!SetFlushPosition()) return;
			IsEvacuatingReservoir(true);

			if (!this.Method.IsDowCryoFree)
			{
				ControlTrap1();
				ControlHeater2(this.Method.Trap2TrappingTemperature, 25, 2, 2);

				// ControlTrap1 sets Trap1 on every pass, but once Trap1 is within 10 of its target
				// it is set again with 40 as the second argument. Example: preheat 100 with a
				// reading of 85 gives 90 > 85, so the step keeps waiting. At a reading of 91 the
				// check falls through, and the timer stops.
				if (this.Method.Trap1PreheatTemperature - 10 > Instrument.Instrument7200.TemperatureZones.Trap1.Value)
				{
					SetStatus(string.Format("Preheating {0}", Instrument.Instrument7200.TemperatureZones.Trap1.Status));
					return;
				}
				ControlHeater1(this.Method.Trap1PreheatTemperature, 40, 7, 7);

			}
			else if (this.Method.IsDowCryoFree)
			{
				SetStatus("Cryo Free Method: Skipping Preheat");
			}

			StopTimer();

		}
		/// <summary>
		/// Chooses the second ControlHeater1 argument by preheat band: 40 or more gives 150, 10 to
		/// under 40 gives 90, and anything below 10, including negatives, gives 45.
		/// </summary>
		private void ControlTrap1()
		{
			if (this.Method.Trap1PreheatTemperature >= 40)
			{
				ControlHeater1(this.Method.Trap1PreheatTemperature, 150, 7, 7);
			}
			else if (this.Method.Trap1PreheatTemperature >= 10)
			{
				ControlHeater1(this.Method.Trap1PreheatTemperature, 90, 7, 7);
			}
			else
			{
				ControlHeater1(this.Method.Trap1PreheatTemperature, 45, 7, 7);
			}
		}

		private bool DefaultFlushPosition()
		{
			return SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.Reservoir, TrapValvePositions.M1M2, LoopValvePositions.Inline);
		}

		/// <summary>
		/// When inlet one is a communicating E7650 or E7410, the eight-port valve goes to M1
		/// instead of Reservoir, and both of those branches use identical positions. When neither
		/// instrument is communicating, or inlet one is something else, DefaultFlushPosition uses
		/// Reservoir.
		/// </summary>
		private bool SetFlushPosition()
		{
			// Used for E7650 legacy method support. Valve position will be configured on the E7650.
			if (SequenceItem.Inlet == InletPositionTypes.One && this.Configuration.InletOneValue == InletTypes.E7650 &&
				Instrument.Communication.Is7650Communicating)
			{
				return SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.M1, TrapValvePositions.M1M2, LoopValvePositions.Inline);
			}
			// Used for E7410 legacy method support. Valve position will be configured on the First E7410
			else if (SequenceItem.Inlet == InletPositionTypes.One && this.Configuration.InletOneValue == InletTypes.E7410 &&
				Instrument.Communication.Is7410Communicating)
			{
				return SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.M1, TrapValvePositions.M1M2, LoopValvePositions.Inline);
			}
			else
			{
				return DefaultFlushPosition();
			}
		}
	}
}
