/*
 * Injection step from M3. With MoreM2M3Duration at zero, it waits for the valves and any
 * stabilization delay, then injects for the injection window. Otherwise it starts injection at
 * once and keeps the M2 to M3 transfer going for MoreM2M3Duration minutes before the valve and
 * injection checks run. When no wait is pending, it stops the GC and the timer. Finish turns off
 * cards six, five and four, stops the GC and stamps Step18End.
 */
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Mpt.Process.Parameters;
using System;

namespace Brivabex.Modules.Mpt.Process.Steps
{
    internal sealed class S18_Inject : MptStepBase
    {
        public S18_Inject(Brivabex.Models.Core.Base.CoreBase core, MptParameters parameters) : base(core, parameters, "18")
        { }

        protected override bool Finish()
        {
            RecordEndOfStepData();

            Valves.TurnOffValves(UnicardTypes.Six);
            Valves.TurnOffValves(UnicardTypes.Five);
            Valves.TurnOffValves(UnicardTypes.Four);
            StopGC();

            Parameters.SequenceItem.Step18End = DateTime.Now;

            return base.Finish();
        }

        protected override void Tick()
        {
            Valves.MasterCryoValve = false;

            if (Method.MoreM2M3Duration == 0)
            {
                if (IsInjecting())
                    return;
            }
            else
            {
                // In this branch StartInjection runs on every tick, before the valves are moved to
                // the injection position.
                StartInjection();

                if (IsAddingMoreM2M3())
                    return;

                if (IsInjecting())
                    return;
            }

            StopGC();
            StopTimer();
        }

        /// <summary>
        /// Returns true while the step must keep waiting: first until the valves reach
        /// Position2/M1M2/Off, then while Elapsed is inside a positive stabilization delay.
        /// </summary>
        private bool InternalMoveValve()
        {
            if (!SetValvesAndGetSuccess(
                Belrador.IMS.Enums.EightPortValvePositions.Position2,
                TrapValvePositions.M1M2,
                LoopValvePositions.Off))
                return true;
            else if (Configuration.InjectionStabilizationDelayDuration > 0 && Elapsed.TotalMinutes < Configuration.InjectionStabilizationDelayDuration)
            {
                SetStatusByMinutes("Stabilizing", Elapsed.TotalMinutes, Configuration.InjectionStabilizationDelayDuration);
                return true;
            }

            return false;
        }

        private bool IsAddingMoreM2M3()
        {
            if (Elapsed.TotalMinutes < Method.MoreM2M3Duration)
            {
                SetStatusByMinutes("More M2 to M3 While Injecting From M3", Elapsed.TotalMinutes, Method.MoreM2M3Duration);
                return true;
            }
            return false;
        }

        private bool IsInjecting()
        {
            if (InternalMoveValve())
                return true;
            else
            {
                if (Method.MoreM2M3Duration == 0)
                    StartInjection();

                // The window includes the stabilization delay because both are measured on the
                // same Elapsed; injection 2 and delay 0.5 keep gas injecting until 2.5 minutes.
                // With MoreM2M3Duration set, this window is still measured on that same Elapsed.
                double InjectionDuration = Method.InjectionDuration + Configuration.InjectionStabilizationDelayDuration;

                if (Elapsed.TotalMinutes < InjectionDuration)
                {
                    Valves.InjectGas = true;
                    SetStatusByMinutes("Injecting from M3", Elapsed.TotalMinutes, InjectionDuration);
                    return true;
                }
                else
                {
                    Valves.InjectGas = false;
                    return false;
                }
            }
        }

        private void StartInjection()
        {
            Instrument.Instrument7200.TemperatureZones.CryoTrap3.Controller.SetSetpoint(Method.Trap3InjectionTemperature);
            Instrument.Instrument7200.TemperatureZones.TurnOffAllCryo();
            if (Method.IsExtendedGCSplitValveEnabled) Valves.GCSplitValve = true;
            // InjectTime is stamped only once, so repeated calls keep the first time; S21 measures
            // its post-injection delay from it.
            if (!Parameters.SequenceItem.InjectTime.HasValue) Parameters.SequenceItem.InjectTime = DateTime.Now;
            Valves.InjectGas = true;
            StartGC();
        }
    }
}
