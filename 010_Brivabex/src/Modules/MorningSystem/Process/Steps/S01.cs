/*
 * Morning-system flush step. Once the rotary, trap and loop valves reach their positions, it holds
 * both traps at a setpoint of 30 with the M1 bake-out and M1/M2 desorb-in valves open for five
 * minutes. It then closes those valves and stops the timer, and Finish calls TurnOffAllValves.
 */
using Belrador.Common.Utils;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.MorningSystem.Process.Parameters;
using Brivabex.Modules.MorningSystem.Process.Steps.Base;
using System;

namespace Brivabex.Modules.MorningSystem.Process.Steps
{
    internal sealed class S01 : MorningSystemStepBase
    {
        private const double S1_DURATION_MINUTES = 5d;
        private const double S1_TRAP_SETPOINT = 30d;

        /// <summary>
        /// This is the step's own stopwatch, started only on the first tick where the valves report
        /// success, so the five minutes count from when the flow path is set.
        /// </summary>
        private BelradorStopwatch _S1Timer = new BelradorStopwatch();

        public S01(Brivabex.Models.Core.Base.CoreBase core, MorningSystemParameters parameters) : base(core, parameters, "S01")
        { }

        protected override bool Start()
        {
            return base.Start();
        }

        protected override bool Finish()
        {
            Valves.TurnOffAllValves();

            return base.Finish();
        }

        protected override void Tick()
        {
            // Every tick returns here until the valves reach their positions; nothing below runs
            // before then.
            if (!SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.Position1,
                                        TrapValvePositions.M1M2,
                                        LoopValvePositions.Inline))
                return;

            if (!_S1Timer.IsRunning)
                _S1Timer.Restart();

            Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetSetpoint(S1_TRAP_SETPOINT);
            Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetSetpoint(S1_TRAP_SETPOINT);

            StartM1BakeOut();

            // Status shows elapsed minutes to one decimal against the fixed 5, for example
            // "Morning System Flush 2.5 (5) min".
            SetStatus(String.Format("Morning System Flush {0} ({1}) min", _S1Timer.Elapsed.TotalMinutes.ToString("N1"), S1_DURATION_MINUTES));

            if (_S1Timer.Elapsed.TotalMinutes < S1_DURATION_MINUTES)
                return;

            StopM1BakeOut();

            StopTimer();
        }

        private void StartM1BakeOut()
        {
            Valves.M1BakeOut = true;
            Valves.M1DesorbIn = true;
            Valves.M2DesorbIn = true;
        }

        private void StopM1BakeOut()
        {
            Valves.M1BakeOut = false;
            Valves.M1DesorbIn = false;
            Valves.M2DesorbIn = false;
        }
    }
}
