/*
 * Wraps the system and reservoir pressure readings from the Unicard controller as calibrated
 * values. It applies bulk operations to both sensors: refreshing them, and loading or applying
 * their zero and gain setpoints. Each property access fetches the component anew by name.
 */
namespace Brivabex.Infrastructure.Models
{
    using System.Collections.ObjectModel;
    using Belrador.SL2.Controllers;
    using Belrador.SL2.Interfaces;
    using Belrador.SL2.Models.Base;
    using Brivabex.Infrastructure.Interfaces;

    #region IPressureSensors

    internal class PressureSensors : IPressureSensors, IPressureSensors4, IPressureSensors5
    {
        #region Fields
        
        private readonly IUnicardComponents _Controller;

        #endregion

        #region Constructors

        internal PressureSensors(IUnicardComponents controller)
        {
            this._Controller = controller;
        }

        #endregion

        #region Properties

        public ICalibration<double> System
        {
            // System comes from the pressure-sensor lookup while Reservoir uses the analog-input
            // lookup, so each name must be registered in the matching table.
            get => this._Controller.GetPressureSensor(nameof(IPressureSensors.System));
        }

        public ICalibration<double> Reservoir
        {
            get => this._Controller.GetAnalogIn(nameof(IPressureSensors.Reservoir));
        }

        #endregion

        #region Methods

        internal System.Collections.Generic.IEnumerable<ICalibration<double>> GetPressureSensors() {
            // Builds a new collection on each call, System first and then Reservoir.
            return new Collection<ICalibration<double>> { this.System, this.Reservoir };
        }

        internal void Refresh()
        {
            this.System.Refresh();
            this.Reservoir.Refresh();
        }

        internal void LoadAllZeroGainSetpoints()
        {
            // For each sensor the gain setpoint is handled before the zero, and
            // ApplyAllZeroGainSetpoints keeps the same order.
            this.System.Gain.LoadSetpoint();
            this.System.Zero.LoadSetpoint();
            this.Reservoir.Gain.LoadSetpoint();
            this.Reservoir.Zero.LoadSetpoint();
        }

        internal void ApplyAllZeroGainSetpoints()
        {
            this.System.Gain.ApplySetpoint();
            this.System.Zero.ApplySetpoint();
            this.Reservoir.Gain.ApplySetpoint();
            this.Reservoir.Zero.ApplySetpoint();
        }

        #endregion
    }

    #endregion
}
