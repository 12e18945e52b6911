/*
 * Extension tests on a LeakCheckModes value, each comparing it with one member by Equals:
 * LeakCheck for IsLeakCheck and Flush for IsFlush.
 */
using System;

namespace Brivabex.Infrastructure.Enums
{
    /// <summary>
    /// Provide modes for leak Check
    /// </summary>
    internal static class LeakCheckModesExtensions
    {
        internal static bool IsLeakCheck(this LeakCheckModes leakCheckMode)
        {
            return leakCheckMode.Equals(LeakCheckModes.LeakCheck);
        }

        internal static bool IsFlush(this LeakCheckModes leakCheckMode)
        {
            return leakCheckMode.Equals(LeakCheckModes.Flush);
        }
    }
}
