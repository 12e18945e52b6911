/*
 * Runs the sample preflush step. Start picks the trap and loop valve positions from the instrument
 * configuration and moves to the sample position unless the sample volume is zero. Each Tick holds
 * the valves, takes the system pressure once as the sample preflush pressure, and checks the
 * position. It then drives both trap heaters and keeps the evacuation control valve open until the
 * method's preflush duration has passed. The step stops early when there is no sample volume or
 * the sample is flagged as errored.
 */
using Belrador.SL2.Models.Base;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Ctd.Process.Parameters;
using Brivabex.Models.Core.Base;

namespace Brivabex.Modules.Ctd.Process.Steps
{
    internal sealed class S08_SampleFlush : CtdStepBase
    {
        #region Fields

        /// <summary>
        /// Makes the pressure capture and position check happen only on the first Tick whose valve
        /// setting succeeds.
        /// </summary>
        private bool _IsInitialPressureSet;
        private TrapValvePositions _tv;
        private LoopValvePositions _lv;

        #endregion

        #region Constructors

        internal S08_SampleFlush(CoreBase core, CtdParameters parameters)
            : base(core, parameters, "8")
        {
        }

        #endregion

        #region Overridden Functions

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
            // Only the loop-equipped 7200 opens the traps to M1M2; the loop stays Off in both
            // cases.
            if (Configuration.E7200Value == E7200Types.Is7200WithLoop)
            {
                _tv = TrapValvePositions.M1M2;
                _lv = LoopValvePositions.Off;
            }
            else
            {
                _tv = TrapValvePositions.Off;
                _lv = LoopValvePositions.Off;
            }

            if (SequenceItem.SampleVolume == 0) return base.Start();

            var retval = GotoSamplePosition(Method.IsSampleHeated);

            // When moving to the sample position fails, base.Start still runs but false is
            // returned.
            if (retval) return base.Start();

            base.Start();
            return retval;
        }

        protected override void Tick()
        {
            // The errored flag can be set by the position check below, which stops the following
            // Ticks.
            if (SequenceItem.SampleVolume == 0 || Parameters.IsSampleErrored)
            {
                StopTimer();
                return;
            }

            Valves.MasterCryoValve = true;

            if (!SetValvesAndGetSuccess(GetStreamSelectPosition(), _tv, _lv)) return;

            if (!_IsInitialPressureSet)
            {
                _IsInitialPressureSet = true;
                Parameters.SamplePreflushPressure = PressureSensors.System.Value;
                //Confirm if Present this position is valid
                if (!IsPositionValid(Method.IsSampleHeated))
                {
                    // Without continue-on-error, this Tick just returns; because the flag is
                    // already set, later Ticks go on without checking again.
                    if (Configuration.IsContinueOnErrorEnabled) Parameters.IsSampleErrored = true;
                    return;
                }
            }

            ControlHeater1(Method.Trap1TrappingTemperature, 25, 2, 2);
            ControlHeater2(Method.Trap2TrappingTemperature, 25, 2, 2);

            // For a 30-second duration, the evac valve stays open and the status counts seconds
            // until Elapsed reaches 30, then the valve closes and the timer stops.
            if (Elapsed.TotalSeconds < Method.SamplePreflushDuration)
            {
                Valves.EvacControlValve = true;
                SetStatus(string.Format("PreFlushing with Sample {0} ({1})", Elapsed.TotalSeconds.ToString("N0"), Method.SamplePreflushDuration.ToString("N0")));
            }
            else
            {
                Valves.EvacControlValve = false;
                StopTimer();
            }
        }

        #endregion
    }
}
