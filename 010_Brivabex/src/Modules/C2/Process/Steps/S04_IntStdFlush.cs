/*
 * Preflushes the internal standard path with stream Position3, trap M2M3 and loop Inline. It opens
 * the evacuation control valve for the method's preflush duration in seconds while holding
 * trapping temperatures. On the first tick after the valves are in place, it stores the system
 * pressure as InternalStandardPreflushPressure. The internal standard trap step later passes that
 * value to its pressure compensation calculation.
 */
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.C2.Process.Parameters;
using Brivabex.Models.Core.Base;

namespace Brivabex.Modules.C2.Process.Steps
{
    internal sealed class S04_IntStdFlush : C2StepBase
    {
        #region Fields

        private bool _IsInitialPressureSet;

        #endregion Fields

        #region Constructors

        public S04_IntStdFlush(CoreBase core, C2Parameters parameters) : base(core, parameters, "4")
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
            if (!SetValvesAndGetSuccess(EightPortValvePositions.Position3, TrapValvePositions.M2M3, LoopValvePositions.Inline)) return;

            // The flag makes the capture happen once, on the first tick where the valves are set,
            // not at Start.
            if (!_IsInitialPressureSet)
            {
                _IsInitialPressureSet = true;
                Parameters.InternalStandardPreflushPressure = PressureSensors.System.Value;
            }

            ControlHeater1(Method.Trap1TrappingTemperature);
            ControlHeater2(Method.Trap2TrappingTemperature);
            ControlC2Trap(Method.C2TrappingTemperature);
            ControlC2Column(Method.C2ColumnTrappingTemperature);

            if (Elapsed.TotalSeconds < Method.IntStdPreflushDuration)
            {
                //Flow Valve DAC is already 0.
                Valves.CtsEvacControlValve = true;

                SetStatus(
                    $"PreFlushing with Int. Standard {Elapsed.TotalSeconds.ToString("N0")} ({Method.IntStdPreflushDuration.ToString("N0")})");
            }
            else
            {
                // The valve is closed as soon as the duration passes, before the timer stops.
                Valves.CtsEvacControlValve = false;
                StopTimer();
            }
        }

        #endregion Methods
    }
}
