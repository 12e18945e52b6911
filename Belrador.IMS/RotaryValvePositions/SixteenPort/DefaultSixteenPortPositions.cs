/*
 * Builds the fixed position table for the sixteen-port valve. Each entry pairs an enum value with
 * its display string and nominal encoder voltage under one shared tolerance window, and an unknown
 * position with no voltage is added.
 */
using System.Collections.Generic;
using Belrador.IMS.Enums;

namespace Belrador.IMS.RotaryValvePositions.SixteenPort
{
    /// <summary>
    /// The sixteen-port valve's encoder turns once from 0 to 5 V: position n sits in the middle of
    /// the n-th sixteenth, at (n - 0.5) * 5 / 16 V.
    /// </summary>
    public static class DefaultSixteenPortPositions
    {
        /// <summary>
        /// Positions are 5 / 16 = 0.3125 V apart, so a window of 0.06 on both sides still leaves a
        /// gap: 0.16 + 0.06 = 0.22 is below 0.47 - 0.06 = 0.41.
        /// </summary>
        private const double VOLTAGE_WINDOW = 0.06;

        /// <summary>
        /// Position 5, for example: 4.5 * 5 / 16 = 1.406, stored as 1.41.
        /// </summary>
        public static IReadOnlyList<RotaryValvePosition<CommonValvePosition>> Positions { get; } = new[]
        {
            Create(CommonValvePosition.One, "1", 0.16),
            Create(CommonValvePosition.Two, "2", 0.47),
            Create(CommonValvePosition.Three, "3", 0.78),
            Create(CommonValvePosition.Four, "4", 1.09),
            Create(CommonValvePosition.Five, "5", 1.41),
            Create(CommonValvePosition.Six, "6", 1.72),
            Create(CommonValvePosition.Seven, "7", 2.03),
            Create(CommonValvePosition.Eight, "8", 2.34),
            Create(CommonValvePosition.Nine, "9", 2.66),
            Create(CommonValvePosition.Ten, "10", 2.97),
            Create(CommonValvePosition.Eleven, "11", 3.28),
            Create(CommonValvePosition.Twelve, "12", 3.59),
            Create(CommonValvePosition.Thirteen, "13", 3.91),
            Create(CommonValvePosition.Fourteen, "14", 4.22),
            Create(CommonValvePosition.Fifteen, "15", 4.53),
            Create(CommonValvePosition.Sixteen, "16", 4.84)
        };

        /// <summary>
        /// A NaN voltage makes OneWayValveControllerBase.MoveThenPollForSuccess throw for this
        /// position.
        /// </summary>
        public static RotaryValvePosition<CommonValvePosition> UnknownPosition { get; } = Create(CommonValvePosition.Unknown, "0", double.NaN);

        private static RotaryValvePosition<CommonValvePosition> Create(CommonValvePosition position, string positionAsString, double encoderVoltage)
        {
            return new RotaryValvePosition<CommonValvePosition>(position, positionAsString, encoderVoltage, VOLTAGE_WINDOW);
        }
    }
}
