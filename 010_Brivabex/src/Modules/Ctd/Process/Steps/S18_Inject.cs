/*
 * Injects from M3 into the GC by opening InjectGas and starting the GC, with an optional extra
 * M2-to-M3 period overlapping the injection. With MoreM2M3Duration at zero, the valve move comes
 * first, followed by an optional stabilization delay, and then injection starts. Otherwise
 * injection starts on the first Tick and runs for the extra duration plus the injection duration.
 * Finish closes unicards Six, Five and Four, stops the GC and stamps Step18End.
 */
using System;
using Belrador.Common.Modules.Process;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Interfaces;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Ctd.Process;
using Brivabex.Infrastructure.Extensions;
using Brivabex.Modules.Ctd.Process.Parameters;


namespace Brivabex.Modules.Ctd.Process.Steps
{
	internal sealed class S18_Inject : CtdStepBase
	{
		/// <summary>
		/// Set in Start; the Elapsed override measures from this time rather than from the base
		/// timer.
		/// </summary>
		private DateTime _TimerStartTime;
		public S18_Inject(CoreBase core, CtdParameters parameters) : base(core, parameters, "18")
		{
		}

		public override TimeSpan Elapsed
		{
			get { return DateTime.Now.Subtract(_TimerStartTime); }
		}

		protected override bool Finish()
		{
			RecordEndOfStepData();

			Valves.TurnOffValves(UnicardTypes.Six);
			Valves.TurnOffValves(UnicardTypes.Five);
			Valves.TurnOffValves(UnicardTypes.Four);
			StopGC();

			this.Parameters.SequenceItem.Step18End = DateTime.Now;
			return base.Finish();
		}

		protected override bool Start()
		{
			_TimerStartTime = DateTime.Now;
			return base.Start();
		}

		protected override void Tick()
		{
			Valves.MasterCryoValve = false;
			// With no extra time, IsInjecting handles the valve move, the delay and the injection
			// start. Otherwise StartInjection is called on every Tick before the extra-time check.
			if (this.Method.MoreM2M3Duration == 0)
			{
				if (IsInjecting()) return;
			}
			else
			{
				StartInjection();
				if (IsAddingMoreM2M3()) return;
				if (IsInjecting()) return;
			}


			StopGC();
			StopTimer();
		}

		private void StartInjection()
		{
			Instrument.Instrument7200.TemperatureZones.CryoTrap3.Controller.SetSetpoint(this.Method.Trap3InjectionTemperature);
			Instrument.Instrument7200.TemperatureZones.TurnOffAllCryo();

			if (this.Method.IsExtendedGCSplitValveEnabled)
				Valves.GCSplitValve = true;
			
			// Stamped only once, so repeated StartInjection calls keep the first injection moment.
			if(!this.Parameters.SequenceItem.InjectTime.HasValue)
				this.Parameters.SequenceItem.InjectTime = DateTime.Now;
			
			Valves.InjectGas = true;
			StartGC();
		}

		private bool IsAddingMoreM2M3()
		{
			if (Elapsed.TotalMinutes < this.Method.MoreM2M3Duration)
			{
				SetStatusByMinutes("More M2 to M3 While Injecting From M3", Elapsed.TotalMinutes, this.Method.MoreM2M3Duration);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns true, meaning keep waiting, while the valves are not yet set. With no extra M2M3
		/// time, it also returns true during the configured stabilization delay.
		/// </summary>
		private bool InternalMoveValve()
		{
			if (!SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.Reservoir, TrapValvePositions.M1M2, LoopValvePositions.Off)) return true;

			if (this.Method.MoreM2M3Duration == 0 )
			{
				if ((this.Configuration.InjectionStabilizationDelayDuration > 0) && (Elapsed.TotalMinutes < this.Configuration.InjectionStabilizationDelayDuration))
				{
					SetStatusByMinutes("Stabilizing", Elapsed.TotalMinutes, this.Configuration.InjectionStabilizationDelayDuration);
					return true;
				}
			}

			return false;
		}

		private bool IsInjecting()
		{
			if (InternalMoveValve()) return true;

			if (this.Method.MoreM2M3Duration == 0) StartInjection();

			// Example: injection 2 and stabilization 0.5 with no extra time gives 2.5 elapsed
			// minutes. With extra 1 it gives 3, and the stabilization delay is not added.
			var totalInjectionDuration = this.Method.InjectionDuration;
			if (this.Method.MoreM2M3Duration == 0) totalInjectionDuration += this.Configuration.InjectionStabilizationDelayDuration;
			if (this.Method.MoreM2M3Duration > 0) totalInjectionDuration += this.Method.MoreM2M3Duration;

			if (Elapsed.TotalMinutes < totalInjectionDuration)
			{
				Valves.InjectGas = true;
				SetStatusByMinutes("Injecting from M3", Elapsed.TotalMinutes, totalInjectionDuration);
				return true;
			}

			Valves.InjectGas = false;
			return false;
		}
	}
}
