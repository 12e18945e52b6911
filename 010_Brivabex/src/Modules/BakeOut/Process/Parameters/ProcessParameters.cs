/*
 * Carries the inputs a bake out step reads. The configuration and status publisher go to the
 * shared base, and the temperatures model is held beside them.
 */
namespace Brivabex.Modules.BakeOut.Process.Parameters
{
    using Belrador.Common.Modules.Process;
    using Brivabex.Infrastructure;
    using Brivabex.Infrastructure.Models;
    using Belrador.Instruments.AutoSamplers.E7650.Enums;
    using Brivabex.Modules.Configuration.Models;
    using Brivabex.Modules.Temperatures.Models;
    using System.Diagnostics;

    internal class ProcessParameters : ParametersBase
    {
        //  constructor    
        internal ProcessParameters(ConfigurationModel configuration, IProcessStatusPublisher processStatusPublisher, TemperaturesModel temperatures)
            :base(configuration, processStatusPublisher)
        {
            TemperaturesModel = temperatures;
        }

        /// <summary>
        /// Holds whatever model the constructor was given; BakeOutProcess passes a shallow clone
        /// taken at the start of the run.
        /// </summary>
        internal TemperaturesModel TemperaturesModel { get; set; }
    }
}
