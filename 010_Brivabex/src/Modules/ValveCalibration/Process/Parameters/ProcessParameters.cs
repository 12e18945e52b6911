/*
 * Extends the shared process parameters with the valves calibration view model. Steps built with
 * these parameters can reach that view model alongside the configuration and status publisher,
 * which are handed to ParametersBase.
 */
using Belrador.Common.Modules.Process;
using Brivabex.Modules.Configuration.Models;
using Brivabex.Modules.ValveCalibration.ViewModels;
using Brivabex.Infrastructure.Models;

namespace Brivabex.Modules.ValveCalibration.Process.Parameters
{
    internal class ProcessParameters : ParametersBase
    {
        #region Construction
        internal ProcessParameters(ConfigurationModel configuration, IProcessStatusPublisher processStatusPublisher,
            ValvesCalibrationViewModel valvesCcalibrationViewModel)
            : base(configuration, processStatusPublisher)
        {
            ValvesCalibrationViewModel = valvesCcalibrationViewModel;
        }
        #endregion

        #region Properties
        public ValvesCalibrationViewModel ValvesCalibrationViewModel { get; private set; }
        #endregion
    }
}
