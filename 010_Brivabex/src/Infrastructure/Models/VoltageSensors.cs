/*
 * Exposes the loop, stream and trap voltage readings from the Unicard analog inputs as calibrated
 * values. It resets their gain and zero to fixed defaults and maps a rotary valve type to the
 * matching reading. Each property re-fetches its input by name.
 */
namespace Brivabex.Infrastructure.Models
{
    using System;
    using Belrador.SL2.Interfaces;
    using Belrador.SL2.Models.Base;
    using Brivabex.Infrastructure.Enums;
    using Brivabex.Infrastructure.Interfaces;

    #region IVoltageSensors

    internal class VoltageSensors : IVoltageSensors
    {
        #region Fields

        private IUnicardComponents _Controller;

        #endregion

        #region Constructors

        internal VoltageSensors(IUnicardComponents controller)
        {
            this._Controller = controller;
        }

        #endregion

        #region Properties

        public ICalibration<double> Loop
        {
            get { return this._Controller.GetAnalogIn(nameof(IVoltageSensors.Loop)); }
        }

        public ICalibration<double> Stream
        {
            get { return this._Controller.GetAnalogIn(nameof(IVoltageSensors.Stream)); }
        }

        public ICalibration<double> Trap
        {
            get { return this._Controller.GetAnalogIn(nameof(IVoltageSensors.Trap)); }
        }

        #endregion

        #region Methods

        internal void ResetMFCSettings()
        {
            // All three inputs get the same gain of 1220 and zero of 1, written directly as values
            // rather than loaded or applied as setpoints.
            this.Loop.Gain.SetValue(1220);
            this.Loop.Zero.SetValue(1);
            this.Stream.Gain.SetValue(1220);
            this.Stream.Zero.SetValue(1);
            this.Trap.Gain.SetValue(1220);
            this.Trap.Zero.SetValue(1);
        }

        internal double GetPositionVoltage(RotaryValveTypes rotaryValveTypes)
        {
            switch (rotaryValveTypes)
            {
                // Off and any unlisted value both throw NotImplementedException, so callers must
                // pass Loop, Trap or Stream.
                case RotaryValveTypes.Off:
                    throw new NotImplementedException();
                case RotaryValveTypes.Loop:
                    return this.Loop.Value;
                case RotaryValveTypes.Trap:
                    return this.Trap.Value;
                case RotaryValveTypes.Stream:
                    return this.Stream.Value;
                default:
                    throw new NotImplementedException();
            }
        }

        internal void Refresh()
        {
            this.Stream.Refresh();
            this.Trap.Refresh();
            this.Loop.Refresh();
        }

        #endregion
    }

    #endregion
}
