/*
 * Preflushes the calibration standard path with stream Position4, trap M2M3 and loop Off. It opens
 * the evacuation control valve for the method's calibration preflush duration in seconds while
 * holding trapping temperatures. The first tick after the valves settle stores the system pressure
 * as CalibrationStandardPreflushPressure. The calibration standard trap step feeds that value to
 * its pressure compensation calculation.
 */
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.C2.Process.Parameters;
using Brivabex.Models.Core.Base;

namespace Brivabex.Modules.C2.Process.Steps
{
    internal sealed class S06B_CalStdFlush : C2StepBase
    {
        #region Fields

        private bool _IsInitialPressureSet;

        #endregion Fields

        #region Constructors

        public S06B_CalStdFlush(CoreBase core, C2Parameters parameters) : base(core, parameters, "6")
        {
        }

        #endregion Constructors

        #region Methods

        protected override bool Finish()
        {
            RecordEndOfStepData();
            Valves.TurnOffAllValves();
            return base.Finish();
        }

        protected override void Tick()
        {
            if (!SetValvesAndGetSuccess(EightPortValvePositions.Position4, TrapValvePositions.M2M3, LoopValvePositions.Off)) return;

            // Captured once, guarded by the flag, on the first tick where the valves are in place
            // rather than at Start.
            if (!_IsInitialPressureSet)
            {
                _IsInitialPressureSet = true;
                Parameters.CalibrationStandardPreflushPressure = PressureSensors.System.Value;
            }

            ControlHeater1(Method.Trap1TrappingTemperature);
            ControlHeater2(Method.Trap2TrappingTemperature);
            ControlC2Trap(Method.C2TrappingTemperature);
            ControlC2Column(Method.C2ColumnTrappingTemperature);

            if (Elapsed.TotalSeconds < Method.CalStdPreflushDuration)
            {
                //Flow Valve DAC is already 0.
                Valves.CtsEvacControlValve = true;

                SetStatus(
                    $"PreFlushing Cal. Standard {Elapsed.TotalSeconds.ToString("N0")} ({Method.CalStdPreflushDuration.ToString("N0")})");
            }
            else
            {
                // Closed as soon as the duration passes, ahead of stopping the timer.
                Valves.CtsEvacControlValve = false;
                StopTimer();
            }
        }

        #endregion Methods
    }
}
