using System.Runtime.InteropServices;
using Xunit;

namespace Brivabex.Tests.Data
{
    /// <summary>
    /// A test that opens the run database. System.Data.SQLite ships its native library for x64
    /// only, so on any other process architecture the test is skipped with that reason.
    /// </summary>
    public sealed class DatabaseFactAttribute : FactAttribute
    {
        public DatabaseFactAttribute()
        {
            if (RuntimeInformation.ProcessArchitecture != Architecture.X64)
                Skip = "System.Data.SQLite ships its native SQLite library for x64 only.";
        }
    }
}
