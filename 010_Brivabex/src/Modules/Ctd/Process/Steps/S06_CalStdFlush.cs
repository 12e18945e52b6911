/*
 * Preflushes calibration standard through eight-port position Four, with the loop valve off, for
 * the method's preflush duration. On its first ready tick it stores the system pressure on
 * Parameters as the calibration-standard preflush pressure. When the duration is up it closes the
 * evacuation control valve and ends.
 */
using Brivabex.Infrastructure.Enums;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Ctd.Process.Parameters;
using Belrador.IMS.Enums;

namespace Brivabex.Modules.Ctd.Process.Steps
{
    internal sealed class S06_CalStdFlush : CtdStepBase
    {
        public S06_CalStdFlush(CoreBase core, CtdParameters parameters) : base(core, parameters, "6") { }

        private TrapValvePositions _tv;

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

        protected override bool Start()
        {
            // The trap valve goes to M1M2 only on a 7200 with loop; on other configurations it is
            // set Off. Start picks this once for the whole step.
            if (Configuration.E7200Value == E7200Types.Is7200WithLoop) _tv = TrapValvePositions.M1M2;
            else _tv = TrapValvePositions.Off;
            return base.Start();
        }

        private bool _IsInitialPressureSet;

        protected override void Tick()
        {
            Valves.MasterCryoValve = true;
            if (!SetValvesAndGetSuccess(EightPortValvePositions.Four, _tv, LoopValvePositions.Off)) return;
            if (!_IsInitialPressureSet)
            {
                _IsInitialPressureSet = true;
                Parameters.CalibrationStandardPreflushPressure = PressureSensors.System.Value;
            }
            ControlHeater1(Method.Trap1TrappingTemperature);
            ControlHeater2(Method.Trap2TrappingTemperature);
            // Elapsed counts from step start. For a 20-second duration the status reads 12 (20) at
            // twelve seconds, and that time includes any wait for the valves.
            if (Elapsed.TotalSeconds < Method.CalStdPreflushDuration)
            {
                Valves.EvacControlValve = true;
                SetStatus($"Preflushing Calibration Standard {Elapsed.TotalSeconds.ToString("N0")} ({Method.CalStdPreflushDuration.ToString("N0")})");  // Process Step 6 Status
                return;
            }

            Valves.EvacControlValve = false;
            StopTimer();
        }
    }
}
