/*
 * Oven temperature zone that takes readings from an external thermocouple and drives an external
 * on/off heater with pulses. UpdateValue copies the thermocouple reading into the base zone, which
 * stores it and runs the zone controller. The SetValue override ignores its argument and returns
 * false. GenerateOutput turns a BitBdn power byte into the next pulse from a PWM lookup table and
 * writes that pulse to the heater.
 */
using Belrador.SL2.Enums;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Lib;
using Belrador.SL2.Models.Base;
using Prism.Events;
using USB = Belrador.SL2.Events;
using SLX = Belrador.SLX.Events;
using Belrador.Common.Functions.Formats.Numerics;
using Belrador.MVVM.ViewModels.Base;
using Belrador.SLX.Events;
using Belrador.SL2.Controllers.TemperatureZones;

namespace Belrador.SL2.Models {
    internal sealed class CompositeTemperatureZone : TemperatureZone {

        internal CompositeTemperatureZone(IEventAggregator eventAggregator, IComponentValue<double> thermoCouple, IComponentSetValue<bool> heater, byte boardNumber, string key, string name)
            : base(eventAggregator, boardNumber, key, name) {
            _ThermoCouple = thermoCouple;
            _Heater = heater;
        }

        readonly IComponentSetValue<bool> _Heater;
        readonly IComponentValue<double> _ThermoCouple;
        readonly PWMLookUpTable _PWMLookUp = new PWMLookUpTable();

        internal void UpdateValue() {
            base.SetValue(_ThermoCouple.Value);
        }

        public override bool SetValue(double value) {
            //No offsets for ovens.
            return false;
        }

        /// <summary>Generates output for the bitbdn, only used in the oven.</summary>
        internal void GenerateOutput() {
            var result = _PWMLookUp.GetNextPulse(GenerateHeaterControl());
            _Heater.SetValue(result);
        }

        public override ICalibrationItem<int> Gain => base.Gain;

        private byte GenerateHeaterControl() {
            var result = BitBdn.Generate(TemperatureZoneTypes.Heater, this);
            // When IgnoreVT is set, the raw power is used as is, and the VT values, offset,
            // HeaterMax cap and stored HeaterPower are all left unchanged.
            if (result.IgnoreVT) {
                return result.HeaterPower;
            } else {
                HeaterVT1 = result.VT1;
                HeaterVT2 = result.VT2;

                // Example: power 200 with offset 30 gives 230, which a HeaterMax of 180 cuts to
                // 180; that value is stored as HeaterPower and returned.
                var temp = Bytes.LimitToByte(result.HeaterPower + HeaterPowerOffset);
                if (temp > HeaterMax) {
                    temp = HeaterMax;
                }
                SetHeaterPower(temp);
                return temp;
            }
        }

    }
}
