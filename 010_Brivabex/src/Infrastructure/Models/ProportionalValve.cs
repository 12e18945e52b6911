/*
 * Exposes the proportional valve and dilution valve drive levels as byte DAC outputs on the
 * Unicard controller, read and written by interface member name on every access.
 */
namespace Brivabex.Infrastructure.Models
{
    using Belrador.SL2.Interfaces;
    using Belrador.SL2.Models.Base;
    using Brivabex.Infrastructure.Interfaces;

    #region IProportionalValve

    internal class ProportionalValve : IProportionalValve
    {
        #region Fields

        private readonly IUnicardComponents _Controller;

        #endregion

        #region Constructors

        internal ProportionalValve(IUnicardComponents controller)
        {
            this._Controller = controller;
        }

        #endregion

        #region Properties

        /// <summary>
        /// DAC.
        /// </summary>
        public byte ProportionalValveDAC
        {
            // A byte limits the level to 0 through 255, and the setter passes the value straight
            // to SetValue with no scaling.
            get { return this._Controller.GetAnalogOut(nameof(IProportionalValve.ProportionalValveDAC)).Value; }
            set { this._Controller.GetAnalogOut(nameof(IProportionalValve.ProportionalValveDAC)).SetValue(value); }
        }

        /// <summary>
        /// Dilution Valve.
        /// </summary>
        public byte DilutionValveDAC
        {
            // Looked up under "DilutionValveDAC", so the controller must register an analog output
            // with that exact name.
            get { return this._Controller.GetAnalogOut(nameof(IProportionalValve.DilutionValveDAC)).Value; }
            set { this._Controller.GetAnalogOut(nameof(IProportionalValve.DilutionValveDAC)).SetValue(value); }
        }

        #endregion
    }

    #endregion
}
