/*
 * Map for the 7016D inlet. Through IVoltageSensors it exposes one calibrated double,
 * EncoderVoltage, under the group key "VoltageSensor1". Instrument7016D sets that item's multiple,
 * gain and zero during construction.
 */
#region

using Belrador.Instruments.AutoSamplers.Rotary.Instruments.Base;
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces;
using Belrador.SL2.Models.Base;

#endregion

namespace Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7016D
{
    public sealed class Instrument7016DMap : RotaryMapBase, IVoltageSensors
    {
        public Instrument7016DMap(string calibrationPath, string settingsPath) : base(calibrationPath, settingsPath)
        {
            //Empty
        }

        public ICalibration<double> EncoderVoltage => SetMapItemKey<ICalibration<double>>("VoltageSensor1", "EncoderVoltage");
    }
}
