/*
 * Preflushes with sample before trapping it, unless the sample volume is 0, in which case Start
 * succeeds without action and the first tick stops the timer. Start goes to the sample position
 * and calls base.Start only when that succeeds. Each tick requires the computed stream position
 * with trap M2M3 and loop Off, then opens the evacuation control valve for the method's sample
 * preflush duration in seconds. The first tick after the valves settle also stores the system
 * pressure as SamplePreflushPressure and checks the sample position.
 */
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.C2.Process.Parameters;
using Brivabex.Models.Core.Base;

namespace Brivabex.Modules.C2.Process.Steps
{
    internal sealed class S08B_SampleFlush : C2StepBase
    {
        #region Fields

        private bool _IsInitialPressureSet;

        #endregion Fields

        #region Constructors

        public S08B_SampleFlush(CoreBase core, C2Parameters parameters) : base(core, parameters, "8B")
        {
            GroupId = "8";
        }

        #endregion Constructors

        #region Methods

        protected override bool Finish()
        {
            RecordEndOfStepData();
            Valves.TurnOffAllValves();
            return base.Finish();
        }

        protected override bool Start()
        {
            if (SequenceItem.SampleVolume == 0)
                return base.Start(); //Success, there is nothing to do.

            var x = GotoSamplePosition(Method.IsSampleHeated);

            if(x) return base.Start(); //If true, start by default.
            return x;
        }

        protected override void Tick()
        {
            if (SequenceItem.SampleVolume == 0)
            {
                StopTimer();
                return;
            }

            if (!SetValvesAndGetSuccess(GetStreamSelectPosition(), TrapValvePositions.M2M3, LoopValvePositions.Off)) return;

            if (!_IsInitialPressureSet)
            {
                _IsInitialPressureSet = true;
                Parameters.SamplePreflushPressure = PressureSensors.System.Value;

                // Runs once, together with the pressure capture. On an invalid position it flags
                // the sample as errored only if continue-on-error is enabled, then returns for
                // this tick. Because the flag is already set, the next tick skips this check and
                // the preflush proceeds.
                if (!IsPositionValid(Method.IsSampleHeated))
                {
                    //Error message Displayed
                    //We need to continue on
                    if (Configuration.IsContinueOnErrorEnabled)
                        Parameters.IsSampleErrored = true;

                    return;
                }
            }

            ControlHeater1(Method.Trap1TrappingTemperature);
            ControlHeater2(Method.Trap2TrappingTemperature);
            ControlC2Trap(Method.C2TrappingTemperature);
            ControlC2Column(Method.C2ColumnTrappingTemperature);

            if (Elapsed.TotalSeconds < Method.SamplePreflushDuration)
            {
                //Flow Valve DAC is already 0.
                Valves.CtsEvacControlValve = true;

                SetStatus(
                    $"PreFlushing with Sample {Elapsed.TotalSeconds.ToString("N0")} ({Method.SamplePreflushDuration.ToString("N0")})");
            }
            else
            {
                // Closed once the duration passes, ahead of stopping the timer.
                Valves.CtsEvacControlValve = false;
                StopTimer();
            }
        }

        #endregion Methods
    }
}
