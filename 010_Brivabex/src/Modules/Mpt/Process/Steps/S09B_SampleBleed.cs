/*
 * Bleeds system pressure down after the sample trap step, then lets it settle. Each Tick opens the
 * master cryo valve, sets the eight-port valve to Port1 and holds heater 1 at the trapping
 * temperature. While pressure stays above 15, for up to 120 seconds, flow runs through the
 * proportional valve; then the valve closes and 15 seconds of stabilization end the step.
 */
namespace Brivabex.Modules.Mpt.Process.Steps
{
    using System;
    using Belrador.Common.Data.E7200.Enums;
    using Belrador.Common.Extensions.Format;
    using Belrador.IMS.Enums;
    using Belrador.SL2.Models.Base;
    using Brivabex.Infrastructure.Enums;
    using Brivabex.Models.Core.Base;
    using Brivabex.Modules.Mpt.Process.Parameters;

    internal sealed class S09B_SampleBleed : MptStepBase
    {
        private DateTime? _StabilizationStart;
        private DateTime? _ReducingPressureStart;

        public S09B_SampleBleed(CoreBase core, MptParameters parameters) : base(core, parameters, "9")
        {
        }

        protected override bool Finish()
        {
            // Every valve is closed before the base finish runs.
            Valves.TurnOffAllValves();
            return base.Finish();
        }
        protected override void Tick()
        {
            // Needs pressure compensation and a SampleVolume of at least 5; below that, the first
            // tick stops the timer without touching valves.
            if (!Method.IsPresCompCalcEnabled || SequenceItem.SampleVolume < 5)
            {
                StopTimer();
                return;
            }

            Valves.MasterCryoValve = true;

            // Until the valves reach the requested positions, the tick returns early and retries;
            // neither clock starts before then.
            if (!SetValvesAndGetSuccess(EightPortValvePositions.Port1, TrapValvePositions.M2M3, LoopValvePositions.Inline))
            {
                return;
            }

            ControlHeater1(Method.Trap1TrappingTemperature, 25, 2, 2);

            if (!_ReducingPressureStart.HasValue)
                _ReducingPressureStart = DateTime.Now;

            // The 120 s limit counts from the first tick past the valves. A pressure rise above 15
            // before then reopens flow while the stabilization clock keeps its first start.
            if (PressureSensors.System.Value > 15 && DateTime.Now.Subtract(_ReducingPressureStart.Value).TotalSeconds < 120)
            {
                StartFlow();
                // Example: a HighFlowPVStartingDAC of 100 gives 150; the sum passes through
                // LimitToByte.
                Valves.ProportionalValveDAC = (Configuration.HighFlowPVStartingDAC + 50).LimitToByte();

                SetStatus(string.Format("Reducing Pressure {0} ({1}) DAC: {2}", PressureSensors.System.Value.ToString("N1"), 15, Valves.ProportionalValveDAC));
            }
            else
            {
                Valves.ProportionalValveDAC = 0;
                StopFlow();

                if (!_StabilizationStart.HasValue)
                    _StabilizationStart = DateTime.Now;

                if (DateTime.Now.Subtract(_StabilizationStart.Value).TotalSeconds < 15)
                {
                    SetStatus(string.Format("Stabilizing {0} ({1})", DateTime.Now.Subtract(_StabilizationStart.Value).TotalSeconds.ToString("N0"), 15));
                }
                else
                    StopTimer();
            }
        }        
    }
}
