/*
 * Lowers system pressure to the method's reduction setpoint, with a floor of 7. It does this by
 * opening the reservoir isolation valve with the proportional valve at DAC 90 until the system
 * reading is at or below the target. Trap heaters are handled as in the inlet flush step. If
 * reduction is disabled, the step ends at once.
 */
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Cts.Process.Parameters;
using Brivabex.Models.Core.Base;

namespace Brivabex.Modules.Cts.Process.Steps
{
    internal sealed class S14C_ReducePressure : CtsStepBase
    {
        private readonly double _TargetPsia;
        public S14C_ReducePressure(CoreBase core, CtsParameters parameters) : base(core, parameters, "14C")
        {
            // Read once at construction and clamped to at least 7; for example, a setpoint of 5
            // becomes 7, while 10 stays 10.
            _TargetPsia = Method.PressureReductionSetpoint;
            if (_TargetPsia < 7) _TargetPsia = 7;
        }

        protected override bool Finish()
        {
            RecordEndOfStepData();
            Valves.CtsResIsoValve = false;
            Valves.ProportionalValveDAC = 0;
            return base.Finish();
        }

        protected override void Tick()
        {
            if (Method.IsPressureReductionEnabled) {
                if (!SetValvesAndGetSuccess(EightPortValvePositions.StandbyPositionNine, TrapValvePositions.M2M3, LoopValvePositions.Inline)) return;
                Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetHeaterMax(0);
                Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetSetpoint(25);
                ControlHeater2(Method.Trap2M1M2Temperature - 10, 10, -3, 1);
                if (PressureSensors.System.Value > _TargetPsia) {
                    Valves.CtsResIsoValve = true;
                    Valves.ProportionalValveDAC = 90;
                    SetStatus($"Reducing system pressure {PressureSensors.System.Value.ToString("N2")}({_TargetPsia.ToString("N2")})");
                    return;
                }
                // Reached when pressure is at or below the target; both valves close before
                // StopTimer.
                Valves.CtsResIsoValve = false;
                Valves.ProportionalValveDAC = 0;
            }
            StopTimer();
        }
    }
}
