/*
 * Preflushes M1 for PreM1GasFlushDuration seconds. Each tick sets port M10 with trap M2M3 and the
 * loop inline, holds trapping temperatures, keeps M1DesorbIn on and opens the evac control valve
 * until the duration passes. A zero duration stops the step on the first tick.
 */
using Brivabex.Modules.C2.Process.Parameters;
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Models.Core.Base;

using static Brivabex.Infrastructure.C2.PositionReferences;

namespace Brivabex.Modules.C2.Process.Steps
{
    internal sealed class S12A_M1Preflush : C2StepBase
    {
        public S12A_M1Preflush(CoreBase core, C2Parameters parameters) : base(core, parameters, "12A")
        {
            GroupId = "12";
        }

        /// <summary>
        /// Closes only the evac control valve and leaves M1DesorbIn on, instead of turning off all
        /// valves as the neighbouring steps do.
        /// </summary>
        protected override bool Finish()
        {
            RecordEndOfStepData();
            Valves.CtsEvacControlValve = false;            
            Valves.M1DesorbIn = true;

            return base.Finish();
        }

        protected override void Tick()
        {
            if (Method.PreM1GasFlushDuration == 0)
            {
                StopTimer();
                return;
            }

            if (!SetValvesAndGetSuccess((EightPortValvePositions)Ports.M10, TrapValvePositions.M2M3, LoopValvePositions.Inline)) return;

            
            ControlHeater1(Method.Trap1TrappingTemperature, 25, 3);
            ControlHeater2(Method.Trap2TrappingTemperature, 25, 3);
            ControlC2Trap(Method.C2TrappingTemperature, 25, 3);
            ControlC2Column(Method.C2ColumnTrappingTemperature, 25, 3);

            Valves.M1DesorbIn = true;

            var pct1 = Method.PreM1GasFlushDuration;

            // Elapsed is in seconds; with a duration of 20, the evac control valve stays open for
            // the first 20 seconds.
            if (Elapsed.TotalSeconds < pct1)
            {
                Valves.CtsEvacControlValve = true;

                SetStatus($"Preflush M1 {Elapsed.TotalSeconds.ToString("N0")} ({pct1.ToString("N0")}) sec");
            }
            else
            {
                Valves.CtsEvacControlValve = false;
                StopTimer();
            }
        }
    }
}
