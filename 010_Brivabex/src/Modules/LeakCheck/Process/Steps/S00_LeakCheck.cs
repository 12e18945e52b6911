/*
 * Pre-evacuates the system before a leak check. On each tick the valves are first requested at
 * Bottle2, trap M1M2 and loop Inline. Once they are in place, vacuum runs until system pressure is
 * at or below 4 psia, and then the step timer stops.
 */
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Models.Steps.MoveValve;
using Brivabex.Modules.LeakCheck.Process.Parameters;
using Brivabex.Models.Core.Base;
using Belrador.Common.Modules.Timers;

namespace Brivabex.Modules.LeakCheck.Process.Steps
{
    internal sealed class S00_LeakCheck : LeakCheckStepBase
    {
        private double _TargetPsia;

        public S00_LeakCheck(CoreBase core, ProcessParameters parameters)
            : base(core, parameters, "1")
        {
           
        }
        protected override bool Start()
        {
            _TargetPsia = Configuration.Has7650 ? 2.5 : 4;

            return base.Start();
        }
        protected override void Tick()
        {
            // Until the valves report success, the tick returns early and no vacuum valve is
            // touched.
            if (!SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.Bottle2, 
                TrapValvePositions.M1M2, 
                LoopValvePositions.Inline))
            {
                return;
            }

            if (IsVacuuming(4))
            {
                return;
            }

            StopTimer();
        }
        /// <summary>
        /// While pressure is above the threshold it keeps the vacuum valves open and returns true.
        /// At or below the threshold it closes them and returns false. For example, with a
        /// threshold of 4, a reading of 4.3 keeps vacuuming and 4.0 ends it.
        /// </summary>
        private bool IsVacuuming(double psia)
        {
            if (PressureSensors.System.Value > psia)
            {
                SetStatus(string.Format("Initial Vacuum {0} ({1}) Psia", PressureSensors.System.Value.ToString("N2"), psia.ToString("N2")));

                StartVacuum();
                return true;
            }

            StopVacuum();
            return false;
        }
    }
}
