/*
 * Flushes M1 with gas for PreM1GasFlushDuration seconds, with the evac control valve open and
 * M1DesorbIn held on. A duration of exactly 0.0 completes the step on the first tick without
 * positioning valves or setting heaters. The step id is 12A within group 12.
 */
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Models.Steps.Base;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Cts.Process.Parameters;
using Brivabex.Modules.Methods.Models.Cts;


namespace Brivabex.Modules.Cts.Process.Steps
{
    internal sealed class S12A_M1Preflush : CtsStepBase
    {
        #region PUBLIC CONSTRUCTOR
        public S12A_M1Preflush(CoreBase core, CtsParameters parameters) : base(core, parameters, "12A")
        {
            GroupId = "12";
        }
        #endregion

        #region PRIVATE METHODS
        protected override bool Finish()
        {
            RecordEndOfStepData();
            // Only the evac valve is closed here, and M1DesorbIn is left on, unlike the steps that
            // turn off all valves. This also happens when the flush was skipped.
            Valves.CtsEvacControlValve = false;
            Valves.M1DesorbIn = true;
            return base.Finish();
        }

        protected override void Tick()
        {
            // Exact comparison with 0.0, so any nonzero duration runs the flush.
            if (Method.PreM1GasFlushDuration == 0.0)
            {
                StopTimer();
                return;
            }

            if (!SetValvesAndGetSuccess(EightPortValvePositions.M1Trap, TrapValvePositions.M2M3, LoopValvePositions.Inline))
            { return; }
            ControlHeater1(Method.Trap1TrappingTemperature, 25);
            ControlHeater2(Method.Trap2TrappingTemperature, 25);

            Valves.M1DesorbIn = true;
            double duration = Method.PreM1GasFlushDuration;
            if (Elapsed.TotalSeconds < duration)
            {
                Valves.CtsEvacControlValve = true;
                SetStatus(string.Format("Preflush M1 {0} ({1}) sec", Elapsed.TotalSeconds.ToString("N0"), duration.ToString("N0")));
            }
            else
            {
                Valves.CtsEvacControlValve = false;
                StopTimer();
            }
        }
        #endregion
    }
}
