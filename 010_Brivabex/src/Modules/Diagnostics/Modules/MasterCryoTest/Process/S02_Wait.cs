/*
 * Second master cryo test step. With the valves in the inject, M1M2 and inline positions, it keeps
 * both traps at -50, holds the master cryo valve on for the first minute, then turns it off and
 * continues until six minutes of Elapsed have passed.
 */
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Models.Core.Base;

namespace Brivabex.Modules.Diagnostics.Modules.MasterCryoTest.Process
{
    internal sealed class S02_Wait : MasterCryoTestStepBase
    {
        public S02_Wait(CoreBase core, MasterCryoTestParameters parameters)
            : base(core, parameters, "1")
        {}
        const int M1_SETPOINT = -50;
        const int M2_SETPOINT = -50;
        const double MAINTENANCE_DURATION = 1;
        const double TEST_DURATION = 6;

        protected override void Tick()
        {
            if (!SetValvesAndGetSuccess(EightPortValvePositions.InjectPosition, TrapValvePositions.M1M2, LoopValvePositions.Inline))
                return;

            // Maintain
            ControlHeater1(M1_SETPOINT, 25, 2, 2);
            ControlHeater2(M2_SETPOINT, 25, 2, 2);
            // Worked example: at 0.5 minutes the valve stays true; at 3 minutes it is false and
            // progress is shown against 6; at 6 minutes or more StopTimer ends the step. Both
            // limits use the same Elapsed, so the off phase lasts about five minutes.
            if (Elapsed.TotalMinutes < MAINTENANCE_DURATION)
            {
                Valves.MasterCryoValve = true;
                SetStatusByMinutes("Maintaining trap setpoints", Elapsed.TotalMinutes, MAINTENANCE_DURATION);
            }
            else
            {
                Valves.MasterCryoValve = false;
                // Test
                if (Elapsed.TotalMinutes < TEST_DURATION)
                {
                    SetStatusByMinutes("Testing Master Cryo Valve", Elapsed.TotalMinutes, TEST_DURATION);
                }
                else
                    StopTimer();
            }
        }
    }
}
