/*
 * Fixes the generic collection to CommonValvePosition; all lookup logic stays in the base.
 */
using Belrador.IMS.Enums;

namespace Belrador.IMS.RotaryValvePositions.SixteenPort
{
    public class SixteenPortPositionCollection : RotaryValvePositionCollection<CommonValvePosition>
    {
    }
}
