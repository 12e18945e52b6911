/*
 * Back-flushes the transfer line with pressure fill gas for 0.1 minutes (6 seconds), but only when
 * the sample volume is nonzero and inlet one is a 7650 or 7410. In that case Start first moves
 * over the sample position and fails the step if the move fails. Tick then sets the valves, keeps
 * the fill gas valve open until the time is up, and closes it before stopping the timer.
 */
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Extensions;
using Brivabex.Modules.Cts.Process.Parameters;
using Brivabex.Models.Core.Base;

namespace Brivabex.Modules.Cts.Process.Steps
{
    internal sealed class S08A_XferLineFlush : CtsStepBase
    {
        private const double FLUSH_DURATION = 0.1;

        public S08A_XferLineFlush(CoreBase core, CtsParameters parameters) : base(core, parameters, "8A")
        {
            UniqueId = "8A";
            GroupId = "8";
        }

        protected override bool Finish()
        {
            RecordEndOfStepData();
            Valves.TurnOffAllValves();

            return base.Finish();
        }

        protected override bool Start()
        {
            // A sample volume of zero marks a helium run, which skips the flush. Tick repeats both
            // checks, so such a run ends on its first tick.
            if (SequenceItem.SampleVolume == 0) return base.Start(); //helium
            if (!Configuration.InletOneValue.Is7650() && !Configuration.InletOneValue.Is7410()) return base.Start();
            var success = MoveOverSamplePosition(Method.IsSampleHeated);

            if (success) return base.Start();
            // success is false here, so Start returns false without calling base.Start.
            return success;
        }

        protected override void Tick()
        {
            if (SequenceItem.SampleVolume == 0) { //helium
                StopTimer();
                return;
            }
            if (!Configuration.InletOneValue.Is7650() && !Configuration.InletOneValue.Is7410()) {
                StopTimer();
                return;
            }

            if (!SetValvesAndGetSuccess(GetStreamSelectPosition(), TrapValvePositions.M2M3, LoopValvePositions.Off)) return;

            // FLUSH_DURATION is in minutes: 0.1 minutes is 6 seconds.
            if (Elapsed.TotalMinutes < FLUSH_DURATION) {
                Valves.CtsPressureFillGasValve = true;
                SetStatus($"Back flushing transferline {Elapsed.TotalMinutes.ToString("N2")} ({FLUSH_DURATION.ToString("N2")})");
            }
            else {
                Valves.CtsPressureFillGasValve = false;
                StopTimer();
            }
        }
    }
}
