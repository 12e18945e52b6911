/*
 * Extends the shared parameter base with a running M3 temperature range, the coldest and warmest
 * values, which starts from reset defaults and changes only through the internal setters.
 */
namespace Brivabex.Infrastructure.Models
{
    using Belrador.Common.Data.E7200;
    using Belrador.Common.Modules.Process;
    using Brivabex.Infrastructure.Enums;
    using Brivabex.Modules.Configuration.Models;

    internal abstract class CryogenLineParameters<TofMethod> : ParametersBase<TofMethod>
    {
        #region Constructors

        /// <summary>
        /// Every instance starts with the reset defaults applied.
        /// </summary>
        public CryogenLineParameters(ConfigurationModel configuration, IProcessStatusPublisher processStatusPublisher) :    base(configuration, processStatusPublisher) => this.ResetM3TempatureDefaults();

        public double M3ColdestTemperature { get; private set; }

        public double M3WarmestTemperature { get; private set; }
        #endregion

        #region Methods

        internal void ResetM3TempatureDefaults()
        {
            // Coldest starts at 200 and warmest at -200, so any reading between them lies below
            // the stored coldest and above the stored warmest.
            this.M3ColdestTemperature = 200;
            this.M3WarmestTemperature = -200;
        }

        internal void SetM3ColdestTemperature(double value)
        {
            this.M3ColdestTemperature = value;
        }

        internal void SetM3WarmestTemperature(double value)
        {
            this.M3WarmestTemperature = value;
        }
        #endregion
    }
}
