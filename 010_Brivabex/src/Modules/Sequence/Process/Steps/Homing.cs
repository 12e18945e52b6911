/*
 * Homes Instrument7650 as a sequence step, with heater safety trip checks disabled. Start raises
 * the gripper and sends Home only if the raise reports success, then starts the base timer. Tick
 * waits at least one second and then checks the home location. If the robot is not home it reports
 * error 712 with the X and Y positions; either way it stops the timer.
 */
using System;
using Belrador.Common.Globalization.Dictionaries;
using Belrador.Common.Modules.Process;
using Brivabex.Infrastructure.Models.Steps.Base;
using Brivabex.Models.Core.Base;

namespace Brivabex.Modules.Sequence.Process.Steps
{
    internal class Homing : StepBase
    {
        internal Homing(CoreBase core, IProcessStatusPublisher processStatusPublisher) :
            base(core, processStatusPublisher, "0")
        {
            DisableHeaterSafetyTripCheck = true;
            UniqueId = "0";
            Description = "Homing";
        }

        protected override bool Start()
        {
            try
            {
                SetStatus("Homing");

                // If RaiseGripper returns false, Home is not sent and the step still starts; the
                // home check in Tick then reports the error with the current position.
                if (Instrument.Instrument7650.RobotCommands.RaiseGripper())
                    Instrument.Instrument7650.RobotCommands.Home();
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
            try
            {
                if (Elapsed.TotalSeconds < 1)
                    return;

                if (!Instrument.Instrument7650.Locations.IsHome)
                {
                    SetError(string.Format("{2} X:{0} Y:{1}",
                        Instrument.Instrument7650.XPosition, Instrument.Instrument7650.YPosition,
                        ErrorDictionary.GetErrorMessage(712)), true);
                }

                StopTimer();
            }
            catch (Exception ex)
            {
                SetError(ex.Message, true);
            }
        }
    }
}
