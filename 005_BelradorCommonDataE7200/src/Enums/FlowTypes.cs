/*
 * Numbers six kinds of flow, starting at 1, stored as long.
 */
namespace Belrador.Common.Data.E7200.Enums
{
    public enum FlowTypes : long
    {
        InternalStandard = 1, CalibrationStandard = 2, Sample = 3, Flush = 4, M1M2 = 5, CoolPurge = 6
    }
}
