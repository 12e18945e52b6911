/*
 * Carries the configuration snapshot and the status publisher to the 6 L tray steps, and adds the
 * tray position to run.
 */
using Belrador.Common.Modules.Process;
using Brivabex.Infrastructure.Models;
using Brivabex.Modules.Configuration.Models;

namespace Brivabex.Modules.SixLTray.Process.Parameters
{
    internal class ProcessParameters : ParametersBase
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        internal ProcessParameters(ConfigurationModel configuration, IProcessStatusPublisher processStatusPublisher) :
            base(configuration, processStatusPublisher)
        {
        }
        #endregion Constructors

        /// <summary>
        /// The tray process overwrites this on one shared instance before building each
        /// S01SixLTray, which copies the value in its constructor.
        /// </summary>
        internal string PositionName { get; set; }
    }
}
