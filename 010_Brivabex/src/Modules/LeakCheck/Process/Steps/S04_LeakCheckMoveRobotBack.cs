/*
 * After leak checking, sends the robot back to the fixed F2 position, lowers the gripper there,
 * then closes the 7650 loop valve; in test mode all hardware is skipped. Unlike the outbound move,
 * it runs whatever the inlet. A command that returns false sets an error and returns without
 * stopping the timer, while an exception sets an error and the timer is still stopped.
 */
using Brivabex.Infrastructure.Models.Steps.MoveValve;
using Brivabex.Modules.LeakCheck.Process.Parameters;
using Brivabex.Models.Core.Base;
using System;
using Belrador.Common.Data.E7200.Models;
using Belrador.Common.Modules.Timers;
using Belrador.IMS.Enums;
using Brivabex.Properties;

namespace Brivabex.Modules.LeakCheck.Process.Steps
{
    internal class S04_LeakCheckMoveRobotBack : LeakCheckStepBase
    {
        /// <summary>
        /// Used as the target for both the move and the gripper lowering.
        /// </summary>
        private const string ROBOT_IDLE_POSITION = "F2";

        public S04_LeakCheckMoveRobotBack(CoreBase core, ProcessParameters parameters)
            : base(core, parameters, "LC4")
        {
            IsTimeOutEnabled = false;
        }
        protected override void Tick()
        {
            if (!Settings.Default.IsTestMode)
            {
                try
                {
                    SetStatus(string.Format("Going to position: {0}.", ROBOT_IDLE_POSITION));

                    if (!Instrument.Instrument7650.RobotCommands.GotoPosition(ROBOT_IDLE_POSITION))
                    {
                        SetError(string.Format("Error: did not reach target position {0}.", ROBOT_IDLE_POSITION), true);
                        return;
                    }

                    SetStatus("Lowering gripper.");

                    if (!Instrument.Instrument7650.RobotCommands.LowerGripper(ROBOT_IDLE_POSITION))
                    {
                        SetError(string.Format("Error: did not reach target position {0}.", ROBOT_IDLE_POSITION), true);
                        return;
                    }

                    

                    // Reached only when both robot commands succeeded.
                    Instrument.Instrument7650.Valves.LoopValve = false;

                }
                catch (Exception exception)
                {
                    SetError(exception.Message, true);
                }
            }

            StopTimer();
        }
    }
}
