using System;
using Belrador.IMS.Enums;
using Belrador.IMS.Valves.ValveParametersBase;

namespace Belrador.IMS.Valves.Base
{
    /// <summary>
    /// A valve that turns both ways between its two stops. Its position is read from the voltage
    /// bands of its parameters, and a move aims for the position's target voltage.
    /// </summary>
    public abstract class TwoWayValveControllerBase : ValveControllerBase
    {
        private readonly TwoWayValveParametersModel _Parameters;
        private int _LastDirection;

        protected TwoWayValveControllerBase(TwoWayValveParametersModel parameters) : base(parameters)
        {
            _Parameters = parameters;
        }

        public int BackLashOffset => _Parameters.BackLashOffset;

        public int StepsPerFullRotation => _Parameters.StepsPerFullRotation;

        public bool GetIsAtPosition(TwoWayValvePositions position, double voltage)
        {
            return GetPosition(voltage) == position;
        }

        /// <summary>
        /// The lower end from its stall to its flow voltage, Off between the two off voltages, the
        /// upper end from its flow voltage to its stall; anything else is Unknown.
        /// </summary>
        public TwoWayValvePositions GetPosition(double voltage)
        {
            if (voltage >= _Parameters.LowerStallVoltage && voltage <= _Parameters.LowerFlowVoltage)
                return TwoWayValvePositions.Flush;

            if (voltage >= _Parameters.LowerOffVoltage && voltage <= _Parameters.UpperOffVoltage)
                return TwoWayValvePositions.Off;

            if (voltage >= _Parameters.UpperFlowVoltage && voltage <= _Parameters.UpperStallVoltage)
                return TwoWayValvePositions.Inline;

            return TwoWayValvePositions.Unknown;
        }

        public double? GetTargetVoltage(TwoWayValvePositions position)
        {
            switch (position)
            {
                case TwoWayValvePositions.Inline:
                    return _Parameters.TargetUpper;
                case TwoWayValvePositions.Off:
                    return _Parameters.TargetOff;
                case TwoWayValvePositions.Flush:
                    return _Parameters.TargetLower;
                default:
                    return null;
            }
        }

        public bool MoveThenPollForSuccess(TwoWayValvePositions position, double voltage)
        {
            double target = GetTargetVoltage(position) ?? throw new ArgumentOutOfRangeException(nameof(position));

            return MoveThenPollForSuccess(GetIsAtPosition(position, voltage), GetPositionName(position), () => GetSteps(target - voltage));
        }

        public void SetBackLashOffset(int offset)
        {
            _Parameters.BackLashOffset = offset;
        }

        public void SetStepsPerFullRevolution(int steps)
        {
            _Parameters.StepsPerFullRotation = steps;
        }

        private string GetPositionName(TwoWayValvePositions position)
        {
            if (position == TwoWayValvePositions.Inline)
                return _Parameters.UpperVoltageName;

            return position == TwoWayValvePositions.Flush ? _Parameters.LowerVoltageName : "Off";
        }

        /// <summary>
        /// A move that turns the other way than the last one first takes up the backlash.
        /// </summary>
        private long GetSteps(double voltage)
        {
            long steps = VoltageToSteps(voltage);
            int direction = Math.Sign(steps);

            if (_LastDirection != 0 && direction != 0 && direction != _LastDirection)
                steps += direction * BackLashOffset;

            if (direction != 0)
                _LastDirection = direction;

            return steps;
        }
    }
}
