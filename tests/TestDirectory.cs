using System;
using System.IO;

// The tests of the started program take turns (see TestDirectory), and the program's processes share
// one busy group: run the test classes one after another, so that none waits on a thread-pool thread
// that the program's own workers need.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Brivabex.Tests
{
    /// <summary>
    /// Runs a test in its own empty working directory, since the program's Windows paths
    /// become files and folders relative to the working directory on Linux.
    /// </summary>
    public sealed class TestDirectory : IDisposable
    {
        static readonly object _Lock = new object();
        readonly string _Previous;

        public TestDirectory()
        {
            System.Threading.Monitor.Enter(_Lock);
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "brivabex-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path);
            _Previous = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(Path);
        }

        public string Path { get; }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(_Previous);
            try { Directory.Delete(Path, true); } catch (IOException) { }
            System.Threading.Monitor.Exit(_Lock);
        }
    }
}
