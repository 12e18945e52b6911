/*
 * Keeps one valve's list of positions and its unknown fallback, both supplied through the setters.
 * It looks a position up by enum value, display string or encoder voltage and takes the first
 * match in list order.
 */
using System.Collections.Generic;
using System.Linq;

namespace Belrador.IMS.RotaryValvePositions
{
    /// <summary>
    /// The positions of one valve. A lookup that matches none of them gives the unknown position.
    /// </summary>
    public abstract class RotaryValvePositionCollection<TPosition>
    {
        /// <summary>
        /// The list starts empty and UnknownPosition starts null, so any lookup made before the
        /// setters run returns null.
        /// </summary>
        private List<RotaryValvePosition<TPosition>> _Positions = new List<RotaryValvePosition<TPosition>>();

        public IEnumerable<RotaryValvePosition<TPosition>> Positions => _Positions;

        public RotaryValvePosition<TPosition> UnknownPosition { get; private set; }

        public RotaryValvePosition<TPosition> GetPosition(TPosition position)
        {
            return _Positions.FirstOrDefault(p => EqualityComparer<TPosition>.Default.Equals(p.Position, position)) ?? UnknownPosition;
        }

        public RotaryValvePosition<TPosition> GetPosition(string position)
        {
            // String == is ordinal and case-sensitive, so "2.5" matches but " 2.5" does not.
            return _Positions.FirstOrDefault(p => p.PositionAsString == position) ?? UnknownPosition;
        }

        public RotaryValvePosition<TPosition> GetPositionByEncoderVoltage(double voltage)
        {
            // If two positions both accept a voltage, the one earlier in the list wins.
            return _Positions.FirstOrDefault(p => p.GetIsAtVoltage(voltage)) ?? UnknownPosition;
        }

        public void SetPositions(IEnumerable<RotaryValvePosition<TPosition>> positions)
        {
            // ToList copies the sequence, so later changes to the caller's collection do not reach
            // the lookups.
            _Positions = positions.ToList();
        }

        public void SetUnknownPosition(RotaryValvePosition<TPosition> position)
        {
            UnknownPosition = position;
        }
    }
}
