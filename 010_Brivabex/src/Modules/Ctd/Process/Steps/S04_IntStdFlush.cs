/*
 * Preflushes internal standard through eight-port position Three with the evacuation control valve
 * open for the method's preflush duration in seconds, then closes that valve and ends. On the
 * first tick where the valves are in place, it stores the system pressure on Parameters. The
 * internal-standard trap step later reads that value as its preflush pressure.
 */
using Brivabex.Infrastructure.Enums;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Ctd.Process.Parameters;
using Belrador.IMS.Enums;

namespace Brivabex.Modules.Ctd.Process.Steps
{
    internal sealed class S04_IntStdFlush : CtdStepBase
    {

        private bool _IsInitialPressureSet;

        public S04_IntStdFlush(CoreBase core, CtdParameters parameters) : base(core, parameters, "4") {  }

        protected override bool Finish()
        {
            RecordEndOfStepData();
            if (Method.IsFocuserBakeOutEnabled)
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
            if (!SetValvesAndGetSuccess(EightPortValvePositions.Three, TrapValvePositions.M1M2, LoopValvePositions.Inline)) return;
            // The flag keeps the stored pressure at its first reading; later ticks do not
            // overwrite it.
            if (!_IsInitialPressureSet)
            {
                _IsInitialPressureSet = true;
                Parameters.InternalStandardPreflushPressure = PressureSensors.System.Value;
            }
            ControlHeater1(Method.Trap1TrappingTemperature);
            ControlHeater2(Method.Trap2TrappingTemperature);
            // Elapsed runs from step start, so time spent waiting for valves counts toward the
            // preflush.
            if (Elapsed.TotalSeconds < Method.IntStdPreflushDuration)
            {
                Valves.EvacControlValve = true;
                SetStatus($"Preflushing with Internal Standard {Elapsed.TotalSeconds.ToString("N0")} ({Method.IntStdPreflushDuration.ToString("N0")})");  // Process Step 4 Status
                return;
            }

            Valves.EvacControlValve = false;
            StopTimer();
        }
    }
}
