/*
 * Step "12" bakes out the loop. Start derives clamped durations, sets LoopValve false and moves
 * the robot to F2. Tick keeps Sample open for the bake time, with Pressurize, and on cryogen
 * systems the GC split valve, open only for the early part. Finish closes the valves and sends the
 * robot to F1.
 */
#region Using Directives

using System;

using Brivabex.Infrastructure.Enums;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Mil.Process.Parameters;

using Belrador.SL2;

#endregion

namespace Brivabex.Modules.Mil.Process.Steps
{
    #region Using Statements

    #endregion

    /// <summary>
    ///     Bake Out Loop
    /// </summary>
    internal sealed class S12 : MilStepBase
    {
        #region Constants

        /// <summary>
        /// Used both as the fraction of the bake time spent pressurizing and as the minimum
        /// pressurize time in minutes.
        /// </summary>
        private const double MIN_PRESSURE_VALVE_DURATION = 0.2;

        #endregion

        #region Instance Fields

        private double _BakeOutDuration;

        private double _GCSplitBakeOutDuration;

        private double _PressurizeDuration;

        #endregion

        #region Constructors

        public S12(CoreBase core, MilParameters parameters)
            : base(core, parameters, "12")
        {
        }

        #endregion

        #region Protected Methods

        protected override bool Finish()
        {
            Instrument.Instrument7650.Valves.Sample = false;
            Instrument.Instrument7650.Valves.Pressurize = false;
            Instrument.Instrument7650.Valves.LoopValve = false;

            try
            {
                // A failed move reports the error and returns false without calling base.Finish;
                // the valves above are already closed by then.
                Instrument.Instrument7650.RobotCommands.GotoPosition("F1");
            }
            catch (Exception ex)
            {
                SetError(ex.Message, true);
                return false;
            }
            return base.Finish();
        }

        protected override bool Start()
        {
            _BakeOutDuration = Method.BakeOutDuration;
            if (_BakeOutDuration < 2.0) _BakeOutDuration = 2.0;
            // Derived from Method.BakeOutDuration, not the clamped bake time. Example:
            // BakeOutDuration 1.5 gives bake 2.0, split 1.0 (0.5 raised to 1.0) and pressurize
            // 0.4. BakeOutDuration 10 gives 10, 9 and 2.
            _GCSplitBakeOutDuration = Method.BakeOutDuration-1.0;
            if (_GCSplitBakeOutDuration < 1.0) _GCSplitBakeOutDuration = 1.0;
            _PressurizeDuration = _BakeOutDuration * MIN_PRESSURE_VALVE_DURATION;
            if(_PressurizeDuration<MIN_PRESSURE_VALVE_DURATION)
                _PressurizeDuration = MIN_PRESSURE_VALVE_DURATION;

            // LoopValve is set false here, the opposite of the state S08 leaves it in.
            Instrument.Instrument7650.Valves.LoopValve = false;
            try
            {
                Instrument.Instrument7650.RobotCommands.MoveToSamplePosition("F2");

                ResetTimerStartTime();
            }
            catch (Exception ex)
            {
                SetError(ex.Message, true);
                return false;
            }
            return base.Start();
        }

        protected override void Tick()
        {
            if (Elapsed.TotalMinutes < _BakeOutDuration)
            {
                if(Elapsed.TotalMinutes < _PressurizeDuration)
                    Instrument.Instrument7650.Valves.Pressurize = true;
                else
                    Instrument.Instrument7650.Valves.Pressurize = false;

                if (IsCryogenSystem())
                {
                    if (Elapsed.TotalMinutes < _GCSplitBakeOutDuration)
                        Valves.GCSplitValve = true;
                    else
                        Valves.GCSplitValve = false;
                }

                Instrument.Instrument7650.Valves.Sample = true;

                SetStatusByMinutes("Bake Out Loop ", Elapsed.TotalMinutes, _BakeOutDuration);
            }
            else
            {
                Instrument.Instrument7650.Valves.Sample = false;
                Instrument.Instrument7650.Valves.Pressurize = false;
                StopTimer();
            }
        }

        #endregion
    }
}
