/*
 * Builds the fixed position table for the eight-port valve, in rising voltage order. Each entry
 * pairs an enum value with its display string and nominal encoder voltage under one shared
 * tolerance window, and an unknown position with no voltage is added.
 */
using System.Collections.Generic;
using Belrador.IMS.Enums;

namespace Belrador.IMS.RotaryValvePositions.EightPort
{
    /// <summary>
    /// The stream select valve's encoder turns once from 0 to 5 V: position n sits in the middle
    /// of the n-th twelfth, at (n - 0.5) * 5 / 12 V, and the half position 2.5 between 2 and 3.
    /// </summary>
    public static class DefaultEightPortPositions
    {
        /// <summary>
        /// Even if the window applies on both sides of a voltage, the closest pair, 2 and 2.5,
        /// keeps apart: 0.63 + 0.08 = 0.71 stays below 0.83 - 0.08 = 0.75.
        /// </summary>
        private const double VOLTAGE_WINDOW = 0.08;

        /// <summary>
        /// Position 4, for example: 3.5 * 5 / 12 = 1.458, stored as 1.46.
        /// </summary>
        public static IReadOnlyList<RotaryValvePosition<EightPortValvePositions>> Positions { get; } = new[]
        {
            Create(EightPortValvePositions.Position1, "1", 0.21),
            Create(EightPortValvePositions.Position2, "2", 0.63),
            Create(EightPortValvePositions.TwoDotFive, "2.5", 0.83),
            Create(EightPortValvePositions.Position3, "3", 1.04),
            Create(EightPortValvePositions.Position4, "4", 1.46),
            Create(EightPortValvePositions.Position5, "5", 1.88),
            Create(EightPortValvePositions.Position6, "6", 2.29),
            Create(EightPortValvePositions.Port7, "7", 2.71),
            Create(EightPortValvePositions.Port8, "8", 3.13),
            Create(EightPortValvePositions.StandbyPositionNine, "9", 3.54),
            Create(EightPortValvePositions.Position10, "10", 3.96),
            Create(EightPortValvePositions.Eleven, "11", 4.38),
            Create(EightPortValvePositions.Position12, "12", 4.79)
        };

        /// <summary>
        /// The NaN voltage makes OneWayValveControllerBase.MoveThenPollForSuccess reject this
        /// position with an ArgumentException.
        /// </summary>
        public static RotaryValvePosition<EightPortValvePositions> UnknownPosition { get; } = Create(EightPortValvePositions.Unknown, "0", double.NaN);

        private static RotaryValvePosition<EightPortValvePositions> Create(EightPortValvePositions position, string positionAsString, double encoderVoltage)
        {
            return new RotaryValvePosition<EightPortValvePositions>(position, positionAsString, encoderVoltage, VOLTAGE_WINDOW);
        }
    }
}
