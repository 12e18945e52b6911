/*
 * Leak-check step that holds the valves at PumpEvac, M1M2 and Inline and watches for a pressure
 * fall. It records the system pressure at Start, waits half a minute of elapsed time, then throws
 * if the reading has dropped more than 0.05 below the start. For example, 10.00 falling to 9.94 is
 * below 9.95 and counts as a leak, while any rise passes and stops the timer.
 */
using System;
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Cts.Process.Parameters;

namespace Brivabex.Modules.Cts.Process.LeakCheck
{
    internal sealed class S01 : CtsLeakCheckStepBase
    {
        private double _InitialStartingPressure;
        private readonly double _Duration;

        public S01 (CoreBase core, CtsParameters parameters) : base(core, parameters, "1")
        {
            _Duration = .5;
        }

        protected override bool Start ()
        {
            _InitialStartingPressure = PressureSensors.System.Value;
            return base.Start();
        }

        protected override void Tick ()
        {
            // Until the valves report success the tick returns early, and the check is retried on
            // the next tick.
            if (SetValvesAndGetSuccess(EightPortValvePositions.PumpEvac, TrapValvePositions.M1M2, LoopValvePositions.Inline) == false)
                return;

            // Check for minimum
            if (Elapsed.TotalMinutes < _Duration)
            {
                SetStatus(string.Format("Evaluating System Pressure {0} ({1}) min", Elapsed.TotalMinutes.ToString("N2"), _Duration.ToString("N2")));
                return;
            }

            // Check Pressure
            if (PressureSensors.System.Value < _InitialStartingPressure - .05)
                throw new Exception(string.Format("Leak Detected. S: {0} E: {1}", _InitialStartingPressure.ToString("N2"), PressureSensors.System.Value.ToString("N2")));

            StopTimer();
        }
    }
}
