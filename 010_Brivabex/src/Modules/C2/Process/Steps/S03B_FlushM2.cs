/*
 * Runs an optional short flush of the M2 trap while holding all four temperature zones at their
 * trapping setpoints. When the method disables the M2 flush, Tick stops the timer on its first
 * call and Finish skips the end-of-step recording and valve shutdown. Otherwise each tick first
 * drives the rotary valves to stream Position10, trap M1M2 and loop Inline. Only once they report
 * in place does it open the flush valves for 0.2 minutes and then close them.
 */
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.C2.Process.Parameters;
using Brivabex.Models.Core.Base;

namespace Brivabex.Modules.C2.Process.Steps
{
    internal sealed class S03B_FlushM2 : C2StepBase
    {
        #region Fields

        private EightPortValvePositions _sv;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Shares step number "3" with the cooling step, and UniqueId "3B" is what tells the two
        /// apart.
        /// </summary>
        public S03B_FlushM2(CoreBase core, C2Parameters parameters) : base(core, parameters, "3")
        {
            UniqueId = "3B";
        }

        #endregion Constructors

        #region Methods

        protected override bool Finish()
        {
            if (!Method.IsM2FlushEnabled)
            {
                return base.Finish();
            }

            RecordEndOfStepData();
            Valves.TurnOffAllValves();
            // Set after TurnOffAllValves so the 7650 loop valve ends up open rather than being
            // cleared by the shutdown.
            if (GetIs7650Sample())
                Instrument.Instrument7650.Valves.LoopValve = true;
            return base.Finish();
        }

        protected override bool Start()
        {
            _sv = GetStreamSelectTwoOrTwoDotFive();
            return base.Start();
        }

        protected override void Tick()
        {
            if (!Method.IsM2FlushEnabled)
            {
                StopTimer();
                return;
            }

            if (!SetValvesAndGetSuccess(EightPortValvePositions.Position10, TrapValvePositions.M1M2, LoopValvePositions.Inline)) return;

            ControlHeater1(Method.Trap1TrappingTemperature);
            ControlHeater2(Method.Trap2TrappingTemperature);
            ControlC2Trap(Method.C2TrappingTemperature);
            ControlC2Column(Method.C2ColumnTrappingTemperature);

            // 0.2 minutes is 12 seconds. StartFlush is called on every tick in that window, so the
            // valves are re-asserted rather than opened once.
            if (Elapsed.TotalMinutes < 0.2)
            {
                StartFlush();
                SetStatusByMinutes("Flushing M2", Elapsed.TotalMinutes, 0.2);
            }
            else
            {
                StopFlush();
                StopTimer();
            }
        }

        private void StartFlush()
        {
            // The M1 bake-out and M2 desorb valves open only when the stream select valve actually
            // reads Position10. In any other position only the pump isolation valve opens.
            if (Instrument.Instrument7200.RotaryValveController.StreamSelectValvePosition == EightPortValvePositions.Position10)
            {
                Valves.M1BakeOut = true;
                Valves.M2DesorbIn = true;
                Valves.CtsPumpIsoValve = true;
            }
            else
            {
                Valves.CtsPumpIsoValve = true;
            }
        }

        private void StopFlush()
        {
            // Mirrors StartFlush, so the same set of valves opened for the current position is the
            // set that gets closed.
            if (Instrument.Instrument7200.RotaryValveController.StreamSelectValvePosition == EightPortValvePositions.Position10)
            {
                Valves.M1BakeOut = false;
                Valves.M2DesorbIn = false;
                Valves.CtsPumpIsoValve = false;
            }
            else
            {
                Valves.CtsPumpIsoValve = false;
            }
        }

        #endregion Methods
    }
}
