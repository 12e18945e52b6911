/*
 * Abstract parameter holders passed in at startup. The base carries the busy-state process names,
 * a test-mode flag and the paths object, and the generic subclass adds a configuration object that
 * must be a reference type.
 */
using System.Collections.Generic;
using Belrador.Common.Directories;

namespace Belrador.Common.Modules.Startup
{
    public abstract class StartupParametersBase : IStartupParameters
    {
        public IEnumerable<string> BusyStateProcessNames { get; set; }

        public bool IsTestMode { get; set; }

        public IPaths Paths { get; set; }
    }

    public abstract class StartupParametersBase<TConfiguration> : StartupParametersBase, IStartupParameters<TConfiguration> where TConfiguration : class
    {
        public TConfiguration Configuration { get; set; }
    }
}
