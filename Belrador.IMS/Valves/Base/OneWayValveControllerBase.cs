/*
 * Turns a target position and the current encoder voltage into a forward step count. It hands that
 * count, together with whether the voltage is already within the target's window, to the base's
 * move-and-poll routine.
 */
using System;
using Belrador.IMS.RotaryValvePositions;
using Belrador.IMS.Valves.ValveParametersBase;

namespace Belrador.IMS.Valves.Base
{
    /// <summary>
    /// A multi-position valve that turns one way only, towards higher encoder voltages, wrapping
    /// round after a full turn.
    /// </summary>
    public abstract class OneWayValveControllerBase : ValveControllerBase
    {
        protected OneWayValveControllerBase(ValveParametersModel parameters) : base(parameters)
        {
        }

        public bool MoveThenPollForSuccess(IRotaryValvePosition position, double voltage)
        {
            // Positions with a NaN voltage, such as the unknown ones, give no target to move to.
            if (double.IsNaN(position.EncoderVoltage))
                throw new ArgumentException($"Position {position.PositionAsString} has no encoder voltage.", nameof(position));

            return MoveThenPollForSuccess(position.GetIsAtVoltage(voltage), position.PositionAsString, () =>
            {
                double difference = position.EncoderVoltage - voltage;
                // Wraps a target that lies behind the current reading. With a VoltageCap of 5,
                // moving from 4.53 to 0.16 gives 0.16 - 4.53 + 5 = 0.63 V forward.
                if (difference < 0)
                    difference += Parameters.VoltageCap;

                return VoltageToSteps(difference);
            });
        }
    }
}
