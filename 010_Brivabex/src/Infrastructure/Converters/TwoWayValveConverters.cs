/*
 * Translates between the generic two-way valve positions and the loop and trap valve position
 * enums, in both directions. Loop positions map by matching names. Trap positions map M1M2 to
 * Inline and M2M3 to Flush, while Unknown and Off keep their names. Each pair of methods is
 * inverse over these four values, so a position survives a round trip: for example,
 * TrapValvePositions.M2M3 goes to Flush and back to M2M3.
 */
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using System;

namespace Brivabex.Infrastructure.Converters
{
    static class TwoWayValveConverters
    {
        #region Loop

        internal static TwoWayValvePositions ReturnTwoWayValvePosition
            (LoopValvePositions position)
        {
            switch (position)
            {
                case LoopValvePositions.Unknown:
                    return TwoWayValvePositions.Unknown;
                case LoopValvePositions.Inline:
                    return TwoWayValvePositions.Inline;
                case LoopValvePositions.Off:
                    return TwoWayValvePositions.Off;
                case LoopValvePositions.Flush:
                    return TwoWayValvePositions.Flush;
            }
            // Reached only by a value outside the four cases, such as an undefined number cast to
            // the enum.
            throw new NotImplementedException();
        }

        internal static LoopValvePositions ReturnLoopValvePosition
            (TwoWayValvePositions position)
        {
            switch (position)
            {
                case TwoWayValvePositions.Unknown:
                    return LoopValvePositions.Unknown;
                case TwoWayValvePositions.Inline:
                    return LoopValvePositions.Inline;
                case TwoWayValvePositions.Off:
                    return LoopValvePositions.Off;
                case TwoWayValvePositions.Flush:
                    return LoopValvePositions.Flush;
            }
            // Same rule as the other direction: a value outside the four cases throws.
            throw new NotImplementedException();
        }

        #endregion Loop

        #region Trap

        /// <summary>
        /// Inline stands for the M1M2 path and Flush for the M2M3 path.
        /// </summary>
        internal static TwoWayValvePositions ReturnTwoWayValvePosition
            (TrapValvePositions position)
        {
            switch (position)
            {
                case TrapValvePositions.Unknown:
                    return TwoWayValvePositions.Unknown;
                case TrapValvePositions.M1M2:
                    return TwoWayValvePositions.Inline;
                case TrapValvePositions.Off:
                    return TwoWayValvePositions.Off;
                case TrapValvePositions.M2M3:
                    return TwoWayValvePositions.Flush;
            }
            throw new NotImplementedException();
        }

        /// <summary>
        /// Inverse of the method above; a position added to one of the two must be added to both to
        /// keep round trips intact.
        /// </summary>
        internal static TrapValvePositions ReturnTrapValvePosition
            (TwoWayValvePositions position)
        {
            switch (position)
            {
                case TwoWayValvePositions.Unknown:
                    return TrapValvePositions.Unknown;
                case TwoWayValvePositions.Inline:
                    return TrapValvePositions.M1M2;
                case TwoWayValvePositions.Off:
                    return TrapValvePositions.Off;
                case TwoWayValvePositions.Flush:
                    return TrapValvePositions.M2M3;
            }
            // Any value outside the four cases throws.
            throw new NotImplementedException();
        }

        #endregion Trap
    }
}
