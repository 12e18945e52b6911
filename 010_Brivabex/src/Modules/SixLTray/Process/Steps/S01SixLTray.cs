/*
 * Step "SixLTray" moves the 6 L tray robot to one position and opens the pressure fill gas valve.
 * Start closes that valve and then commands the move. If the move throws, Start resets the timer
 * start, reports an error and returns false. Tick waits two seconds from TimerStartTime for the
 * canister to equalize. It then requires a detected sample, raises the gripper and waits until the
 * gripper is up, and finally opens the valve and stops the timer.
 */
using Brivabex.Modules.SixLTray.Process.Parameters;
using Brivabex.Modules.SixLTray.Process.Steps.Base;
using Brivabex.Models.Core.Base;
using System;

namespace Brivabex.Modules.SixLTray.Process.Steps
{
    /// <summary>
    /// Class to move to a 6 L tray position and open the pressure fill gas valve. Sub-system of SixLTrayProcess.
    /// </summary>
    internal sealed class S01SixLTray : SixLTrayModelBase
    {
        #region Fields

        /// <summary>
        /// The position is copied here because the tray process reuses and overwrites one
        /// ProcessParameters instance for every position.
        /// </summary>
        string _PositionName;
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Constructor of S01SixLTray
        /// </summary>
        public S01SixLTray(CoreBase core, ProcessParameters parameters)
            : base(core, parameters, "SixLTray")
        {
            _PositionName = parameters.PositionName;
        }

        #endregion Constructors

        #region Protected Methods

        protected override bool Finish()
        {
            StopTimer();
            return true;
        }

        protected override bool Skip()
        {
            SetStatus("Skipping");
            return true;
        }
        protected override void Tick()
        {
            try
            {
                // The wait counts from TimerStartTime, so it includes the time the robot took to
                // move. At 1.4 seconds the status shows "Waiting 1 (2) sec on A1", and at 2
                // seconds the checks begin.
                byte secondsToLetCanisterEqualize = 2;
                if (DateTime.Now.Subtract(this.TimerStartTime).TotalSeconds < secondsToLetCanisterEqualize)
                {
                    SetStatus(string.Format("Waiting {0} ({1}) sec on {2}.", DateTime.Now.Subtract(this.TimerStartTime).TotalSeconds.ToString("N0"), secondsToLetCanisterEqualize, _PositionName));
                }
                else
                {
                    // A missing sample is reported as an error and the valve stays closed.
                    if (!Instrument.Instrument7650.IsSampleDetected)
                    {
                        SetError(string.Format("Sample not detected on {0}", _PositionName), true);
                        return;
                    }
                    // The raise command is sent again on every tick until IsGripperRaised reports
                    // true.
                    Instrument.Instrument7650.RobotCommands.RaiseGripper();

                    if (!Instrument.Instrument7650.IsGripperRaised)
                    {
                        SetStatus("Raising Gripper");
                        return;
                    }
                    // The valve is opened only after the sample is detected and the gripper is
                    // raised, and this is the last action before the step ends.
                    Valves.PressureFillGasValve = true;
                    StopTimer();
                }
            }
            catch (Exception e)
            {
                SetError(e.Message, true);
            }
        }
        protected override bool Start()
        {
            // The valve is closed before the robot moves, so gas does not flow during the move.
            Valves.PressureFillGasValve = false;
            try
            {
                Instrument.Instrument7650.RobotCommands.MoveToSamplePosition(_PositionName);
            }
            catch (Exception e)
            {
                // On a failed move, the timer start is reset before the error is reported and
                // Start returns false.
                this.ResetTimerStartTime();
                SetError(e.Message, true);
                return false;
            }
            return true;
        }
        #endregion Protected Methods
    }
}
