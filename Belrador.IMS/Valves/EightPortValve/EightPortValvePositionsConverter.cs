using System.Linq;
using Belrador.IMS.Enums;
using Belrador.IMS.RotaryValvePositions.EightPort;

namespace Belrador.IMS.Valves.EightPortValve
{
    public static class EightPortValvePositionsConverter
    {
        /// <summary>
        /// The position's number as the valve's positions show it, for example "2.5"; "0" when the
        /// position has none.
        /// </summary>
        public static string ConvertToString(EightPortValvePositions position)
        {
            var rotaryValvePosition = DefaultEightPortPositions.Positions.FirstOrDefault(p => p.Position == position) ?? DefaultEightPortPositions.UnknownPosition;
            return rotaryValvePosition.PositionAsString;
        }
    }
}
