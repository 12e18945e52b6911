/*
 * First master cryo test step. It turns the master cryo valve on, puts the rotary valves in the
 * inject, M1M2 and inline positions, and drives both trap heaters toward -50. The step ends once
 * both traps are below -45, and until then it reports progress for the trap still too warm.
 */
using Belrador.IMS.Enums;
using Belrador.SL2.Models.Base;
using Brivabex.Infrastructure.Enums;
using Brivabex.Models.Core.Base;

namespace Brivabex.Modules.Diagnostics.Modules.MasterCryoTest.Process
{
    internal sealed class S01_CoolDown : MasterCryoTestStepBase
    {
        public S01_CoolDown(CoreBase core, MasterCryoTestParameters parameters)
            : base(core, parameters, "1")
        {}
        const int M1_SETPOINT = -50;
        const int M2_SETPOINT = -50;

        protected override void Tick()
        {
            // Set on every tick, before the rotary valve check, so the master cryo valve is
            // requested on even while the rotary valves are still moving.
            Valves.MasterCryoValve = true;

            if (!SetValvesAndGetSuccess(EightPortValvePositions.InjectPosition, TrapValvePositions.M1M2, LoopValvePositions.Inline))
                return;

            // Cool Traps to M#_SETPOINTS
            ControlHeater1(M1_SETPOINT, 25, 2, 2);
            ControlHeater2(M2_SETPOINT, 25, 2, 2);
            // The threshold is setpoint + 5, that is -45, and a reading of exactly -45 still
            // counts as cooling. Trap1 is checked first, so Trap2's status appears only after
            // Trap1 is below -45.
            if (Instrument.Instrument7200.TemperatureZones.Trap1.Value >= M1_SETPOINT + 5)
            {
                SetStatusByTemperature("Cooling Trap 1", Instrument.Instrument7200.TemperatureZones.Trap1.Value, Instrument.Instrument7200.TemperatureZones.Trap1.Setpoint);
            }
            else if (Instrument.Instrument7200.TemperatureZones.Trap2.Value >= M2_SETPOINT + 5)
            {
                SetStatusByTemperature("Cooling Trap 2", Instrument.Instrument7200.TemperatureZones.Trap2.Value, Instrument.Instrument7200.TemperatureZones.Trap2.Setpoint);
            }
            else
                StopTimer();
        }
    }
}
