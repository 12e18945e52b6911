/*
 * Bleeds system pressure down after the internal standard trap step, then lets it settle. Each
 * Tick opens the master cryo valve, sets the valves and holds heater 1 at the trapping
 * temperature. While pressure is above 15 and under 120 seconds have passed, flow runs through the
 * proportional valve; after that the valve closes and 15 seconds of stabilization end the step.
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

    internal sealed class S05B_IntStdBleed : MptStepBase
    {
        private DateTime? _StabilizationStart;
        private DateTime? _ReducingPressureStart;
        
        public S05B_IntStdBleed(CoreBase core, MptParameters parameters) : base(core, parameters, "5")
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
            // With pressure compensation off or an IntStdVolume of exactly 0, the first tick stops
            // the timer without touching the valves.
            if (!Method.IsPresCompCalcEnabled || SequenceItem.IntStdVolume == 0)
            {
                StopTimer();
                return;
            }

            Valves.MasterCryoValve = true;

            // Until the valves reach the requested positions, the tick returns early and retries;
            // neither clock starts before then.
            if (!SetValvesAndGetSuccess(EightPortValvePositions.S, TrapValvePositions.M2M3, LoopValvePositions.Inline))
            {
                return;
            }

            ControlHeater1(Method.Trap1TrappingTemperature, 25, 2, 2);

            if (!_ReducingPressureStart.HasValue)
                _ReducingPressureStart = DateTime.Now;

            // Pressure is re-tested each tick, so if it climbs above 15 again before 120 s, flow
            // reopens, and the stabilization clock keeps its first start.
            if (PressureSensors.System.Value > 15 && DateTime.Now.Subtract(_ReducingPressureStart.Value).TotalSeconds < 120)
            {
                StartFlow();
                // Example: a HighFlowPVStartingDAC of 100 opens the valve at 150; the sum is
                // passed through LimitToByte.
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
