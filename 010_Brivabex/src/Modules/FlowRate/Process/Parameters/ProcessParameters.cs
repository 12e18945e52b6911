/*
 * Holds the settings and running values for a flow-rate process, on top of the shared
 * configuration and status publisher from ParametersBase.
 */
using Belrador.Common.Modules.Process;

using Brivabex.Infrastructure.Constants;
using Brivabex.Infrastructure.Models;
using Brivabex.Modules.Configuration.Models;

namespace Brivabex.Modules.FlowRate.Process.Parameters
{
    internal class ProcessParameters : ParametersBase
    {
        #region Constructor
        /// <summary>
        /// Defaults are pulse evacuation 2 switched on, a pulse-evacuation volume cut-off of 100
        /// and 4 attempts; every other property starts at false or 0 until a caller sets it.
        /// </summary>
        internal ProcessParameters(ConfigurationModel configuration, IProcessStatusPublisher processStatusPublisher) :
            base(configuration, processStatusPublisher)
        {
            IsPulseEvacEnabled_2 = true;
            PulseEvacVolumeCutOff = 100;
            PulseEvacAttempts = 4;
        }
        #endregion

        #region Properties
        internal double FlowRate { get; set; }
        internal byte FlowRateDAC { get; set; }
        internal bool IsPulseEvacEnabled_1 { get; set; }
        internal bool IsPulseEvacEnabled_2 { get; set; }
        internal int PulseEvacAttempts { get; set; }
        internal double PulseEvacReservoirCutOff { get; set; }
        internal double PulseEvacReservoirDiff { get; set; }
        internal double PulseEvacVolumeCutOff { get; set; }
        internal double ReservoirCutoff { get; set; }
        internal double Volume { get; set; }
        #endregion
    }
}
