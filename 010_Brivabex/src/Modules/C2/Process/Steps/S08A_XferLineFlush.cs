/*
 * Back-flushes the transfer line before sampling, but only when the sample volume is non-zero and
 * inlet one is a 7650 or 7410. In any other case Start succeeds without action and the first tick
 * stops the timer. Start moves over the sample position, and if that move fails it returns false
 * without starting the base step. Each tick then requires the computed stream position with trap
 * Off and loop Inline, holds trapping temperatures and opens the pressure fill gas valve for
 * FLUSH_DURATION.
 */
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.C2.Process.Parameters;
using Brivabex.Models.Core.Base;
using static Brivabex.Infrastructure.Extensions.InletTypesExtensions;

namespace Brivabex.Modules.C2.Process.Steps
{
    internal sealed class S08A_XferLineFlush : C2StepBase
    {
        #region Fields

        /// <summary>
        /// Measured in minutes against Elapsed.TotalMinutes, so 0.1 minutes is 6 seconds.
        /// </summary>
        private const double FLUSH_DURATION = .1;

        #endregion Fields

        #region Constructors

        public S08A_XferLineFlush(CoreBase core, C2Parameters parameters) : base(core, parameters, "8A")
        {
            GroupId = "8";
        }

        #endregion Constructors

        #region Methods

        protected override bool Finish()
        {
            RecordEndOfStepData();
            Valves.TurnOffAllValves();
            return base.Finish();
        }

        protected override bool Start()
        {
            if (SequenceItem.SampleVolume == 0)
                return base.Start(); //Success, there is nothing to do.

            if (!(Configuration.InletOneValue.Is7650() || Configuration.InletOneValue.Is7410()))
                return base.Start(); //Success, there is nothing to do.

            var x = MoveOverSamplePosition(Method.IsSampleHeated);

            if (x) return base.Start(); //If true, start by default.
            return x;
        }

        protected override void Tick()
        {
            if (SequenceItem.SampleVolume == 0)
            {
                StopTimer();
                return;
            }

            // Repeats Start's checks so a skipped step ends on its first tick.
            if (!(Configuration.InletOneValue.Is7650() || Configuration.InletOneValue.Is7410()))
            {
                StopTimer();
                return;
            }

            if (!SetValvesAndGetSuccess(GetStreamSelectPosition(), TrapValvePositions.Off, LoopValvePositions.Inline)) return;

            ControlHeater1(Method.Trap1TrappingTemperature);
            ControlHeater2(Method.Trap2TrappingTemperature);
            ControlC2Trap(Method.C2TrappingTemperature);
            ControlC2Column(Method.C2ColumnTrappingTemperature);

            if (Elapsed.TotalMinutes < FLUSH_DURATION)
            {
                Valves.CtsPressureFillGasValve = true;
                SetStatus(
                    $"Back flushing transferline {Elapsed.TotalMinutes.ToString("N2")} ({FLUSH_DURATION.ToString("N2")})");
            }
            else
            {
                // Closed once the 6 seconds pass, before the timer stops.
                Valves.CtsPressureFillGasValve = false;
                StopTimer();
            }
        }

        #endregion Methods
    }
}
