/*
 * Before a leak check on inlet 7650, outside test mode, moves the robot to the item's ID position
 * and lowers the gripper; for any other inlet, or in test mode, the step simply stops its timer.
 * Each failed command or exception is reported through SetError.
 */
using Brivabex.Infrastructure.Models.Steps.MoveValve;
using Brivabex.Modules.LeakCheck.Process.Parameters;
using Brivabex.Models.Core.Base;
using System;
using Belrador.Common.Data.E7200.Models;
using Belrador.Common.Modules.Timers;
using Brivabex.Properties;

namespace Brivabex.Modules.LeakCheck.Process.Steps
{
    internal class S02_LeakCheckMoveRobot : LeakCheckStepBase
    {
        public S02_LeakCheckMoveRobot(CoreBase core, ProcessParameters parameters)
            : base(core, parameters, "LC2")
        {
            IsTimeOutEnabled = false;
        }
        protected override void Tick()
        {
            if (LeakCheckItem.Inlet == 7650 && !Settings.Default.IsTestMode)
            {
                try
                {
                    SetStatus(string.Format("Going to position: {0}.", LeakCheckItem.ID));

                    // A command that returns false makes the step return before StopTimer, so the
                    // timer keeps running after the error is set.
                    if (!Instrument.Instrument7650.RobotCommands.GotoPosition(LeakCheckItem.ID))
                    {
                        SetError(string.Format("Error: did not reach target position {0}.", LeakCheckItem.ID), true);
                        return;
                    }

                    SetStatus("Lowering gripper.");

                    if (!Instrument.Instrument7650.RobotCommands.LowerGripper(LeakCheckItem.ID))
                    {
                        SetError(string.Format("Error: did not reach target position {0}.", LeakCheckItem.ID), true);
                        return;
                    }
                }
                catch (Exception exception)
                {
                    // Unlike the false-return paths, an exception falls through to StopTimer after
                    // its error is set.
                    SetError(exception.Message, true);
                }
            }

            StopTimer();

        }
    }
}
