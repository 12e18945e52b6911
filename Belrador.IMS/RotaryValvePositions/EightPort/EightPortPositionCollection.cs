/*
 * Fixes the generic collection to EightPortValvePositions; all lookup logic stays in the base.
 */
using Belrador.IMS.Enums;

namespace Belrador.IMS.RotaryValvePositions.EightPort
{
    public class EightPortPositionCollection : RotaryValvePositionCollection<EightPortValvePositions>
    {
    }
}
