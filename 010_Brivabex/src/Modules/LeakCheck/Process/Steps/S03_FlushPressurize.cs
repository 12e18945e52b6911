/*
 * Runs the pressurize half of a flush cycle: the fill-gas valve is held open until
 * FlushPressurizationDuration seconds of step time have passed, then closed, and the timer stops.
 * The CTS or standard valve is chosen from the E7200 configuration. Finish closes it again, and
 * exceptions in Tick go to SetError.
 */
using Brivabex.Infrastructure.Models.Steps.MoveValve;
using Brivabex.Modules.LeakCheck.Process.Parameters;
using Brivabex.Models.Core.Base;
using System;
using Belrador.Common.Modules.Timers;
using Brivabex.Infrastructure.Extensions;

namespace Brivabex.Modules.LeakCheck.Process.Steps
{
    internal sealed class S03_FlushPressurize: LeakCheckStepBase
    {
        public S03_FlushPressurize(CoreBase core, ProcessParameters parameters)
            : base(core, parameters, "Flush")
        {
            IsTimeOutEnabled = false;
        }
        protected override bool Finish()
        {
            StopPressurization();

            return base.Finish();
        }
        private bool IsPressurizing()
        {
            // With a 10 s duration, ticks at 9.9 s still keep the valve open; the first tick at 10
            // s or later closes it and ends the step.
            if (Elapsed.TotalSeconds < LeakCheckModel.FlushPressurizationDuration)
            {
                SetStatus(string.Format("Cycle {2} Pressurizing {0} ({1}) sec", Elapsed.TotalSeconds.ToString("N0"), LeakCheckModel.FlushPressurizationDuration, Parameters.CurrentCycle));
                StartPressurization();
                return true;
            }
            
            StopPressurization();
             
            return false;
        }
        protected override void Tick()
        {
            try
            {
                if (IsPressurizing())
                {
                    return;
                }

                StopTimer();
            }
            catch (Exception exception)
            {
                SetError(exception.Message, true);
            }
        }

        /// <summary>
        /// Uses the same E7200 test as StopPressurization, so both touch the same valve.
        /// </summary>
        private void StartPressurization()
        {
            if (Configuration.E7200Value.UsesCtsValves())
            {
                Valves.CtsPressureFillGasValve = true;
            }
            else
            {
                Valves.PressureFillGasValve = true;
            }

            
        }
        private void StopPressurization()
        {
            if (Configuration.E7200Value.UsesCtsValves())
            {
                Valves.CtsPressureFillGasValve = false;
            }
            else
            {
                Valves.PressureFillGasValve = false;
            }
        }
    }
}
