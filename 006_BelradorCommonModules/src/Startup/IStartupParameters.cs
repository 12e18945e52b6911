namespace Belrador.Common.Modules.Startup
{
    using System.Collections.Generic;
    using Belrador.Common.Directories;

    /// <summary>
    /// Settings handed to the application at startup.
    /// </summary>
    public interface IStartupParameters
    {
        /// <summary>
        /// Used by this to specify a list of processes to monitor fhor tasks status. These tasks must set STATUS to determine whether they're busy.
        /// </summary>
        IEnumerable<string> BusyStateProcessNames { get; }

        /// <summary>
        /// Test mode flag.
        /// </summary>
        bool IsTestMode { get; }

        /// <summary>
        /// The directories the application uses.
        /// </summary>
        IPaths Paths { get; }
    }

    /// <summary>
    /// Used by the Start() method to specify configuration, as well as to provide Bootstrap the correct window with which to launch the application (since the
    /// configuration object will tell which UPLC variant the application is intended for if the executable were a UPLC application)
    /// </summary>
    public interface IStartupParameters<TConfiguration> : IStartupParameters
        where TConfiguration : class
    {
        /// <summary>
        /// The configuration that decides which window to launch.
        /// </summary>
        TConfiguration Configuration { get; }
    }
}
