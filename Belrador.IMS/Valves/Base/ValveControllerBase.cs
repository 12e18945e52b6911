using System;
using System.Diagnostics;
using Belrador.IMS.Enums;
using Belrador.IMS.Valves.ValveParametersBase;
using Belrador.Logging;

namespace Belrador.IMS.Valves.Base
{
    /// <summary>
    /// Moves a rotary valve through its IMS drive and checks the valve's position on its encoder
    /// voltage. A move to a position is made in attempts: each attempt turns the valve by the
    /// steps that the voltage still lacks, then waits the attempt delay before the next one; after
    /// the last attempt the move fails. Reset starts the count again.
    /// </summary>
    public abstract class ValveControllerBase
    {
        private int _AttemptsCount;
        private DateTime? _MoveTime;

        protected ValveControllerBase(ValveParametersModel parameters)
        {
            Parameters = parameters;
        }

        public byte Comport => Parameters.Controller.Comport;

        public string CyclingMessage { get; private set; } = string.Empty;

        /// <summary>
        /// True from a move until its attempt delay has passed, or until the valve is found at
        /// the position.
        /// </summary>
        public bool IsCycling => _MoveTime.HasValue && DateTime.Now - _MoveTime.Value < Parameters.AttemptDelay;

        protected ValveParametersModel Parameters { get; }

        public void Communicate()
        {
            Parameters.Controller.Communicate();
        }

        public void MoveValveXSteps(long steps)
        {
            Parameters.Controller.MoveSteps(steps);
        }

        public void PrintAllParameters()
        {
            WriteToLog(Parameters.ToString());
        }

        public void Refresh()
        {
            Parameters.Controller.Refresh();
        }

        public void Reset()
        {
            _AttemptsCount = 0;
            _MoveTime = null;
            CyclingMessage = string.Empty;
        }

        public void SetRunCurrent(byte value)
        {
            Parameters.Controller.WriteCommand(IMSCommands.MotorRunCurrent, value.ToString());
        }

        /// <summary>
        /// One call of a move and its poll: true once the valve is at the position; otherwise it
        /// makes the next attempt when no move is under way, and returns false. Throws when the
        /// attempts are used up.
        /// </summary>
        protected bool MoveThenPollForSuccess(bool isAtPosition, string position, Func<long> getSteps)
        {
            if (isAtPosition)
            {
                _MoveTime = null;
                CyclingMessage = $"{Parameters.Name} at {position}";
                return true;
            }

            if (IsCycling)
                return false;

            if (_AttemptsCount >= Parameters.MaxAttemptsCount)
            {
                CyclingMessage = $"{Parameters.Name} did not reach {position} in {_AttemptsCount} attempts";
                WriteToLog(CyclingMessage);
                throw new TimeoutException(CyclingMessage);
            }

            _AttemptsCount++;
            MoveValveXSteps(getSteps());
            _MoveTime = DateTime.Now;
            CyclingMessage = $"{Parameters.Name} moving to {position}, attempt {_AttemptsCount} of {Parameters.MaxAttemptsCount}";
            return false;
        }

        /// <summary>
        /// The steps that turn the valve by this much encoder voltage; a full turn is VoltageCap
        /// volts, and negative steps raise the voltage.
        /// </summary>
        protected long VoltageToSteps(double voltage)
        {
            return -(long)Math.Round(voltage / Parameters.VoltageCap * Parameters.StepsPerFullRotation);
        }

        private void WriteToLog(string text)
        {
            if (string.IsNullOrEmpty(Parameters.LogDirectory))
                Debug.WriteLine(text);
            else
                DebugLog.WriteToLog(Parameters.LogDirectory, text, "", true);
        }
    }
}
