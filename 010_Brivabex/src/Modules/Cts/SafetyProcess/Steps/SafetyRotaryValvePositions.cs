/*
 * Safety step that puts the rotary valves into the M1M2 suspend, M1M2 trap and inline loop
 * positions. Start resets the MFC settings and posts a status. Tick calls SetValvesAndGetSuccess
 * on every tick and calls StopTimer only once it returns true.
 */
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Models;
using Brivabex.Infrastructure.Models.Steps.Base;
using Brivabex.Models.Core.Base;

namespace Brivabex.Modules.Cts.SafetyProcess.Steps
{
    internal sealed class SafetyRotaryValvePositions : StepBase<ParametersBase>
    {
        public SafetyRotaryValvePositions(CoreBase core, ParametersBase parameters, string currentEvent)
            : base(core, parameters, currentEvent)
        {
            IsTimeOutEnabled = false;
        }

        protected override void Tick()
        {
            // A false result returns early, so the step keeps ticking until the valves report
            // success.
            if (!SetValvesAndGetSuccess(EightPortValvePositions.M1M2SuspendPosition,
                TrapValvePositions.M1M2,
                LoopValvePositions.Inline))
                return;

            StopTimer();
        }

        protected override bool Start()
        {
            Instrument.VoltageSensors.ResetMFCSettings();
            SetStatus("Setting Rotary Valves to the Safety Position");
            return true;
        }
    }
}
