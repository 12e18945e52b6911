/*
 * Carries the configuration and status publisher for a diagnostics run, both handed to the base,
 * plus one results list created in the constructor.
 */
using System;
using System.Collections.Generic;
using Belrador.Common.Modules.Process;
using Brivabex.Infrastructure.Models;
using Brivabex.Modules.Configuration.Models;

namespace Brivabex.Modules.Diagnostics.Process.Parameters
{
    internal class ProcessParameters : ParametersBase
    {
        #region Fields
        private List<object> _Results;
        #endregion

        internal ProcessParameters(ConfigurationModel configuration, IProcessStatusPublisher processStatusPublisher)
        : base(configuration, processStatusPublisher)
        {
            _Results = new List<object>();
        }

        #region Properties
        /// <summary>
        /// Returns the same list instance on each call, so callers add to it directly; there is no
        /// setter to replace it.
        /// </summary>
        internal List<Object> Results
        {
            get
            {
                return _Results;
            }
        }
        #endregion
    }
}
