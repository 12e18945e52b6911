/*
 * Preflushes with calibration standard. After the valves reach the cal-standard stream, M2M3 trap
 * and inline loop positions, the first tick saves system pressure as
 * CalibrationStandardPreflushPressure on the shared parameters. Both traps are held at trapping
 * temperature, and the evac control valve stays open until CalStdPreflushDuration seconds have
 * elapsed, then closes and the step completes.
 */
using Belrador.IMS.Enums;
using Belrador.SL2.Models.Base;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Models;
using Brivabex.Infrastructure.Models.Steps.Base;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Cts.Process.Parameters;
using Brivabex.Modules.Methods.Models.Cts;


namespace Brivabex.Modules.Cts.Process.Steps
{
    internal sealed class S06_CalStdFlush : CtsStepBase
    {
        /// <summary>
        /// One-time latch so the pressure is captured only on the first tick after the valves are
        /// set.
        /// </summary>
        private bool _IsInitialPressureSet;

        #region PUBLIC CONSTRUCTOR
        public S06_CalStdFlush(CoreBase core, CtsParameters parameters) : base(core, parameters, "6")
        {
            UniqueId = "6";
            GroupId = "6";
        }
        #endregion

        #region PRIVATE METHODS
        protected override bool Finish()
        {
            RecordEndOfStepData();
            Valves.TurnOffAllValves();
            return base.Finish();
        }

        protected override void Tick()
        {
            if (!SetValvesAndGetSuccess(EightPortValvePositions.CalStandard, TrapValvePositions.M2M3, LoopValvePositions.Inline))
            { return; }

            if (!_IsInitialPressureSet)
            {
                _IsInitialPressureSet = true;
                Parameters.CalibrationStandardPreflushPressure = PressureSensors.System.Value;
            }

            ControlHeater1(Method.Trap1TrappingTemperature, 25);
            ControlHeater2(Method.Trap2TrappingTemperature, 25);

            // Example: duration 20 keeps the evac valve open up to 19.9 s elapsed. The first tick
            // at or past 20 s closes it and stops the timer.
            if (Elapsed.TotalSeconds < Method.CalStdPreflushDuration)
            {
                Valves.CtsEvacControlValve = true;
                SetStatus($"PreFlushing Cal. Standard {Elapsed.TotalSeconds.ToString("N0")} ({Method.CalStdPreflushDuration.ToString("N0")})");
            }
            else
            {
                Valves.CtsEvacControlValve = false;
                StopTimer();
            }
        }
        #endregion PRIVATE METHODS
    }
}
