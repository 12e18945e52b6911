namespace Brivabex.Tests
{
    /// <summary>
    /// The one upper bound of every wait in the tests for something to happen: generous, so that a
    /// slow or busy machine does not fail them, and a passing run does not wait it out.
    /// </summary>
    internal static class Waits
    {
        internal const int UpperBound = 60000;
    }
}
