/*
 * Flushes the M2 trap with the stream select valve at the position captured at start, while both
 * trap heaters are held at their trapping temperatures. Each Tick first waits for the valves to
 * reach the requested positions, then opens the flush valves for the first 0.3 minutes (18
 * seconds) of elapsed time and closes them afterwards. If the method disables M2 flushing, the
 * step ends on its first tick. Finish turns every valve off and, for a 7650 sample, reopens the
 * loop valve.
 */
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Cts.Process.Parameters;
using Brivabex.Models.Core.Base;
using System;

namespace Brivabex.Modules.Cts.Process.Steps
{
    internal sealed class S03B_FlushM2 : CtsStepBase
    {
        private EightPortValvePositions _sv;
        
        /// <summary>
        /// The base receives step id "3", while this instance carries its own UniqueId "3B".
        /// </summary>
        public S03B_FlushM2(CoreBase core, CtsParameters parameters) : base(core, parameters, "3") => UniqueId = "3B";

        protected override bool Start()
        {
            // The position is read once at Start, so every Tick requests the same stream select
            // position.
            _sv = GetStreamSelectTwoOrTwoDotFive();
            return base.Start();
        }

        protected override bool Finish()
        {
            RecordEndOfStepData();
            Valves.TurnOffAllValves();
            // This runs after TurnOffAllValves, so the loop valve is the only valve left on for
            // 7650 samples.
            if(GetIs7650Sample()) Instrument.Instrument7650.Valves.LoopValve = true;

            return base.Finish();
        }

        protected override void Tick()
        {
            if (Method.IsM2FlushEnabled) {
                // Returns early on each tick until the valves report the requested positions; the
                // flush timing below runs only once they do.
                if (!SetValvesAndGetSuccess(_sv, TrapValvePositions.M1M2, LoopValvePositions.Inline)) return;
                ControlHeater1(Method.Trap1TrappingTemperature);
                ControlHeater2(Method.Trap2TrappingTemperature);

                // 0.3 minutes is the same 18 second span passed to the status line.
                if (Elapsed.TotalMinutes < 0.3) {
                    StartFlush();
                    SetStatusByMinutes("Flushing M2", Elapsed, new TimeSpan(0, 0, 18));
                    return;
                }
                // Reached on the first tick after 0.3 minutes; the flush valves close before
                // StopTimer ends the step.
                StopFlush();
            }
            StopTimer();
        }

        private void StartFlush()
        {
            // At standby position nine, the flush also opens the M1 bake-out and M2 desorb-in
            // valves; at any other position only the pump isolation valve opens. StopFlush repeats
            // this check, so it closes the same set only if the rotary valve has not moved in
            // between.
            if (Instrument.Instrument7200.RotaryValveController.StreamSelectValvePosition == EightPortValvePositions.StandbyPositionNine) {
                Valves.M1BakeOut = true;
                Valves.M2DesorbIn = true;
                Valves.CtsPumpIsoValve = true;
            }
            else {
                Valves.CtsPumpIsoValve = true;
            }
        }

        private void StopFlush()
        {
            if (Instrument.Instrument7200.RotaryValveController.StreamSelectValvePosition == EightPortValvePositions.StandbyPositionNine) {
                Valves.M1BakeOut = false;
                Valves.M2DesorbIn = false;
                Valves.CtsPumpIsoValve = false;
            }
            else {
                Valves.CtsPumpIsoValve = false;
            }
        }
    }
}
