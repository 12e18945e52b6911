/*
 * Flushes the inlet manifold for one minute when the method enables sweep purge inlet flush, with
 * valves at standby nine and M2M3 traps; otherwise the step ends on its first tick. During the
 * flush, M1's heater output is capped at 0 with a 25 setpoint, and M2 is held 10 below the
 * method's M1-M2 temperature.
 */
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Cts.Process.Parameters;
using Brivabex.Models.Core.Base;
using System.Timers;

namespace Brivabex.Modules.Cts.Process.Steps
{
    internal sealed class S14B_InletFlush : CtsStepBase
    {
        private readonly double _Duration;
        public S14B_InletFlush(CoreBase core, CtsParameters parameters) : base(core, parameters, "14B") => _Duration = 1;

        protected override bool Finish()
        {
            RecordEndOfStepData();
            return base.Finish();
        }

        protected override void Tick()
        {
            if (Method.IsSweepPurgeInletFlushEnabled) {
                // Until the valves reach position, Tick returns before the elapsed time is
                // checked.
                if (!SetValvesAndGetSuccess(EightPortValvePositions.StandbyPositionNine, TrapValvePositions.M2M3, LoopValvePositions.Inline)) return;
                Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetHeaterMax(0);
                Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetSetpoint(25);
                ControlHeater2(Method.Trap2M1M2Temperature - 10, 10, -3, 1);
                // _Duration is fixed at 1 in the constructor and is compared in minutes.
                if (Elapsed.TotalMinutes < _Duration) {
                    SetStatusByMinutes("Flushing Inlet Manifold", Elapsed.TotalMinutes, _Duration);
                    return;
                }
            }
            StopTimer();
        }
    }
}
