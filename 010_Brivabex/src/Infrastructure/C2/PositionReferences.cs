namespace Brivabex.Infrastructure.C2
{
    /// <summary>
    /// The stream-valve ports the C2 steps name, numbered as the valve positions they are cast to.
    /// </summary>
    internal static class PositionReferences
    {
        internal enum Ports
        {
            P2 = 2,
            M5 = 5,
            M10 = 10
        }
    }
}
