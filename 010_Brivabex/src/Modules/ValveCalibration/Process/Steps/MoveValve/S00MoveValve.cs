/*
 * Single-purpose step that drives the eight-port valve to In and the trap and loop valves to the
 * positions given at construction. Each tick repeats the positioning request, and the step timer
 * is stopped only after that request reports success.
 */
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Models.Steps.Base;
using Brivabex.Modules.ValveCalibration.Process.Parameters;
using Brivabex.Models.Core.Base;

namespace Brivabex.Modules.ValveCalibration.Process.Steps.MoveValve
{
    internal sealed class S00MoveValve : StepBase<ProcessParameters>
    {
        private TrapValvePositions _TrapValve;
        private LoopValvePositions _LoopValve;

        internal S00MoveValve(CoreBase core, ProcessParameters parameters, TrapValvePositions trap, LoopValvePositions loop)
            : base(core, parameters, "MoveValve")
        {
            _TrapValve = trap;
            _LoopValve = loop;
            TimeOutMinutes = 60;
        }

        protected override void Tick()
        {
            if (!SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.In, _TrapValve, _LoopValve, true))
                return;

            StopTimer();
        }
    }
}
