/*
 * Carries the state shared by one run's steps: the configuration and status publisher held by the
 * base, plus the current item, a model snapshot and the flush cycle. LeakCheckProcess reassigns
 * the item and snapshot before each item, and the cycle before each flush pass.
 */
using Belrador.Common.Modules.Process;
using Brivabex.Infrastructure.Models;
using Brivabex.Modules.Configuration.Models;
using Brivabex.Modules.LeakCheck.Models;

namespace Brivabex.Modules.LeakCheck.Process.Parameters
{
    internal class ProcessParameters : ParametersBase
    {
        #region Constructor

        internal ProcessParameters(ConfigurationModel configuration, IProcessStatusPublisher processStatusPublisher) : base(configuration, processStatusPublisher)
        {
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// The flush cycle number, starting at 1. It stays 0 in leak-check mode.
        /// </summary>
        public int CurrentCycle { get; set; }

        public LeakCheckItem LeakCheckItem { get; set; }

        public LeakCheckModel LeakCheckModel { get; set; }

        #endregion Properties
    }
}
