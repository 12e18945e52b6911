/*
 * Preflushes the sample path before trapping. Start moves to the sample position unless
 * SampleVolume is zero. Each Tick sets the valves, stores the initial system pressure once as
 * SamplePreflushPressure, which S09_SampleTrap later passes to SVC.GetSVC, and then holds the
 * evacuation control valve open for SamplePreflushDuration seconds before stopping the timer.
 */
using System;
using Belrador.Common.Functions.Formats.Numerics;
using Brivabex.Modules.Cts.Process.Parameters;
using Brivabex.Models.Core.Base;
using Brivabex.Infrastructure.Enums;

namespace Brivabex.Modules.Cts.Process.Steps
{
    internal sealed class S08B_SampleFlush : CtsStepBase
    {
        public S08B_SampleFlush(CoreBase core, CtsParameters parameters)
            : base(core, parameters, "8B")
        {
            UniqueId = "8B";
            GroupId = "8";
        }

        protected override bool Finish()
        {
            RecordEndOfStepData();
            Valves.TurnOffAllValves();

            return (base.Finish());
        }

        protected override bool Start()
        {
            if(SequenceItem.SampleVolume == 0)
                return(base.Start());

            // A failed move returns false and skips the base start.
            bool success = GotoSamplePosition(Method.IsSampleHeated);
            if(success)
                return (base.Start());

            return (success);
        }

        protected override void Tick()
        {
            if (SequenceItem.SampleVolume == 0)
            {
                StopTimer();
                return;
            }

            if (!SetValvesAndGetSuccess(GetStreamSelectPosition(), TrapValvePositions.M2M3, LoopValvePositions.Off))
                return;

            // The flag is set before the position check, so an invalid position returns only on
            // this tick; later ticks go on with the preflush.
            if (!_IsInitialPressureSet)
            {
                _IsInitialPressureSet = true;
                Parameters.SamplePreflushPressure = PressureSensors.System.Value;

                if (!IsPositionValid(Method.IsSampleHeated))
                {
                    if (Configuration.IsContinueOnErrorEnabled)
                        Parameters.IsSampleErrored = true;

                    return;
                }
            }

            ControlHeater1(Method.Trap1TrappingTemperature);
            ControlHeater2(Method.Trap2TrappingTemperature);

            // With a 30-second duration, ticks up to 30 s keep the valve open; the first later
            // tick closes it and stops the timer.
            if (Elapsed.TotalSeconds < Method.SamplePreflushDuration)
            {
                Valves.CtsEvacControlValve = true;
                SetStatus(String.Format("PreFlushing with Sample {0} ({1})", Elapsed.TotalSeconds.ToString("N0"), Method.SamplePreflushDuration.ToString("N0")));
            }
            else
            {
                Valves.CtsEvacControlValve = false;
                StopTimer();
            }
        }

        /// <summary>
        /// Set on the first tick whose valves are in position.
        /// </summary>
        private bool _IsInitialPressureSet;
    }
}
