/*
 * Runs the sample preflush step. Start picks trap and loop positions from the instrument
 * configuration and moves to the sample position. Each Tick then holds the valves, records the
 * system pressure once as the preflush pressure and heats the trap. It keeps the evacuation
 * control valve open for the method's preflush duration, then stops the timer.
 */
using Belrador.Common.Data.E7200.Enums;
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Extensions;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Mpt.Process.Parameters;
using System.Diagnostics;

namespace Brivabex.Modules.Mpt.Process.Steps
{
    sealed class S08_SampleFlush : MptStepBase
    {
        #region Fields

        private TrapValvePositions _tv;
        private LoopValvePositions _lv;

        private bool _IsInitialPressureSet;

        #endregion Fields

        #region Constructors

        public S08_SampleFlush(CoreBase core, MptParameters parameters) : base(core, parameters, "8")
        { }

        #endregion Constructors

        protected override bool Finish()
        {
            RecordEndOfStepData();
            Valves.TurnOffAllValves();
            return base.Finish();
        }

        protected override bool Start()
        {
            base.Start();

            // Only a 7200 configured with a loop uses trap position M2M3; the loop valve is Off
            // either way.
            if (Configuration.E7200Value == E7200Types.Is7200WithLoop)
            {
                _tv = TrapValvePositions.M2M3;
                _lv = LoopValvePositions.Off;
            }
            else
            {
                _tv = TrapValvePositions.Off;
                _lv = LoopValvePositions.Off;
            }

            // A zero sample volume skips moving to the sample position, and Tick then stops at
            // once.
            if (SequenceItem.SampleVolume == 0) return true;

            return GotoSamplePosition(Method.IsSampleHeated);
        }

        protected override void Tick()
        {

            if (SequenceItem.SampleVolume == 0)
            {
                StopTimer();
                return;
            }

            Valves.MasterCryoValve = true;

            if (!SetValvesAndGetSuccess(GetStreamSelectPosition(), _tv, _lv)) return;

            // Runs once, on the first tick the valves are in place. It stores system pressure,
            // which sample trapping later uses in its SVC calculation, and checks the position. An
            // invalid position ends only this tick, flagging the sample as errored when
            // continue-on-error is enabled. Later ticks skip this block.
            if (!_IsInitialPressureSet)
            {
                _IsInitialPressureSet = true;

                Parameters.SamplePreflushPressure = PressureSensors.System.Value;

                if (!IsPositionValid(Method.IsSampleHeated))
                {
                    if (Configuration.IsContinueOnErrorEnabled) Parameters.IsSampleErrored = true;
                    return;
                }
            }

            ControlHeater1(Method.Trap1TrappingTemperature);

            // For a 30 second duration, earlier ticks keep the valve open and show e.g.
            // "PreFlushing with Sample 12 (30)". The first tick after 30 seconds closes it and
            // stops the timer.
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
    }
}
