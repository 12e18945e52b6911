/*
 * Leak-check step that evacuates briefly, lets pressure settle, then checks that it holds steady.
 * Elapsed minutes drive the phases: before 0.05 the evac control valve is open, and before 0.35
 * the system equilibrates. After that the pressure is captured once and compared at 0.85. A change
 * of more than 0.05 in either direction throws; for example, 5.00 then 5.06 is a leak, while 5.04
 * passes and stops the timer.
 */
using System;
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Cts.Process.Parameters;

namespace Brivabex.Modules.Cts.Process.LeakCheck
{
    internal sealed class S02 : CtsLeakCheckStepBase
    {
        /// <summary>
        /// Stays null until equilibration ends, so the reference reading is taken once and later
        /// ticks compare against it.
        /// </summary>
        private double? _EquilibratedSystemPressure;
        private readonly double _EvacDuration;
        private readonly double _EquilibrationDuration;
        private readonly double _EvalDuration;

        public S02 (CoreBase core, CtsParameters parameters) : base(core, parameters, "2")
        {
            _EvacDuration = .05;
            _EquilibrationDuration = 0.3;
            _EvalDuration = .5;
        }

        protected override bool Start ()
        {
            return base.Start();
        }

        protected override void Tick ()
        {
            // Valves are re-applied on every tick, and no phase proceeds while they are not in
            // place.
            if (SetValvesAndGetSuccess(EightPortValvePositions.PumpEvac, TrapValvePositions.M1M2, LoopValvePositions.Inline) == false)
                return;

            // Evac First
            if (Elapsed.TotalMinutes < _EvacDuration)
            {
                Valves.CtsEvacControlValve = true;
                SetStatus("Evacuating");
                return;
            }

            // Turn off Evac
            Valves.CtsEvacControlValve = false;

            // Equilibration Waiting
            if (Elapsed.TotalMinutes < _EvacDuration + _EquilibrationDuration)
            {
                SetStatus("Equilibrating System Pressure");
                return;
            }

            // Set initial pressure
            if (_EquilibratedSystemPressure == null) 
                _EquilibratedSystemPressure = PressureSensors.System.Value;

            // Watch during pressure check
            var maxDuration = _EvacDuration + _EquilibrationDuration + _EvalDuration;

            if (Elapsed.TotalMinutes < maxDuration)
            {
                SetStatus(string.Format("Evaluating System Pressure {0} ({1}) min", Elapsed.TotalMinutes.ToString("N2"), maxDuration.ToString("N2")));
                return;
            }

            // Check Pressure

            if (Math.Abs(PressureSensors.System.Value - _EquilibratedSystemPressure.Value) > .05)
                throw new Exception(string.Format("Leak Detected. System: {0}", PressureSensors.System.Value.ToString("N2")));

            StopTimer();
        }
    }
}
