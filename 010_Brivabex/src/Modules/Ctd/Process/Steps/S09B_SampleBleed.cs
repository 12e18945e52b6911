/*
 * Bleeds system pressure down before sample trapping, as part of group 9, using eight-port
 * position One. It runs only with pressure compensation enabled and a sample volume of 5 or more;
 * otherwise it ends at once. Flow runs at a DAC 50 above the high-flow starting value until system
 * pressure is at most 15 or 120 seconds have passed. Flow then stops, and 15 seconds of
 * stabilization follow before the timer stops. Finish turns the valves off, leaving focuser
 * bake-out on when enabled, and records no end-of-step data.
 */
using System;
using Belrador.Common.Extensions.Format;
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Ctd.Process.Parameters;

namespace Brivabex.Modules.Ctd.Process.Steps
{
    internal sealed class S09B_SampleBleed : CtdStepBase
    {

        public S09B_SampleBleed(CoreBase core, CtdParameters parameters) : base(core, parameters, "9B")
        {
            GroupId = "9";
        }

        private DateTime? _ReducingPressureStart;
        private DateTime? _StabilizationStart;

        protected override bool Finish()
        {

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

        protected override void Tick()
        {
            if (!Method.IsPresCompCalcEnabled || SequenceItem.SampleVolume < 5)
            {
                StopTimer();
                return;
            }

            Valves.MasterCryoValve = true;
            if (!SetValvesAndGetSuccess(EightPortValvePositions.One, TrapValvePositions.M1M2, LoopValvePositions.Inline)) return;
            ControlHeater1(Method.Trap1TrappingTemperature);
            ControlHeater2(Method.Trap2TrappingTemperature);
            // The bleed start is stamped on the first tick that gets past the valve check, so time
            // spent waiting for valves does not count toward the 120 seconds.
            if (!_ReducingPressureStart.HasValue) _ReducingPressureStart = DateTime.Now;
            var secsNow = DateTime.Now.Subtract(_ReducingPressureStart.Value).TotalSeconds;
            if (PressureSensors.System.Value > 15 && secsNow < 120)
            {
                StartFlow();
                Valves.ProportionalValveDAC = (Configuration.HighFlowPVStartingDAC + 50).LimitToByte();
                SetStatus($"Reducing Pressure {PressureSensors.System.Value.ToString("N1")} (15) DAC: {Valves.ProportionalValveDAC}");
                return;
            }
            Valves.ProportionalValveDAC = 0;
            StopFlow();
            if (!_StabilizationStart.HasValue) _StabilizationStart = DateTime.Now;
            secsNow = DateTime.Now.Subtract(_StabilizationStart.Value).TotalSeconds;
            if (secsNow < 15)
            {
                SetStatus($"Stabilizing {secsNow.ToString("N0")} (15)");
                return;
            }
            StopTimer();
        }
    }
}
