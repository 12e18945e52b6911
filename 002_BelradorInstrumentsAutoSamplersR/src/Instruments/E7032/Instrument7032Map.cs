/*
 * Map for the 7032 inlet. Through five interfaces it lists two GC start outputs, a byte analog
 * output, an int multi-position valve, a calibrated pressure, four solenoids and two two-position
 * valves. Each item is read through SetMapItemKey with a group key and an item name.
 */
#region

using Belrador.Instruments.AutoSamplers.Rotary.Instruments.Base;
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces;
using Belrador.SL2.Models.Base;

#endregion

namespace Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032
{
    public sealed class Instrument7032Map : RotaryMapBase, IValves, IAnalogOuts, IGCStart, IPressureSensors, IMultiPositionValves
    {
        public Instrument7032Map(string calibrationPath, string settingsPath) : base(calibrationPath, settingsPath)
        {
            //Empty
        }
        /// <summary>
        /// The GC start items use the group keys "GCOut1" and "GCOut2", which differ from their
        /// item names.
        /// </summary>
        public bool GCStartA => SetMapItemKey<bool>("GCOut1", "GCStartA");
        public bool GCStartB => SetMapItemKey<bool>("GCOut2", "GCStartB");
        public byte MFC1 => SetMapItemKey<byte>("AnalogOut1", "MFC1");
        public int MultiPositionValve1 => SetMapItemKey<int>("MultiPositionValve", "MultiPositionValve1");
        /// <summary>
        /// The name Pressure1 matches the ConfigurePressureSensor("Pressure1") call in
        /// Instrument7032, which sets its range.
        /// </summary>
        public ICalibration<double> Pressure1 => SetMapItemKey<ICalibration<double>>("PressureSensors1", "Pressure1");
        public bool Solenoid1 => SetMapItemKey<bool>("Solenoid1", "Solenoid1");
        public bool Solenoid2 => SetMapItemKey<bool>("Solenoid2", "Solenoid2");
        public bool Solenoid3 => SetMapItemKey<bool>("Solenoid3", "Solenoid3");
        public bool Solenoid4 => SetMapItemKey<bool>("Solenoid4", "Solenoid4");
        public bool TwoPosA => SetMapItemKey<bool>("TwoPosA", "TwoPosA");
        public bool TwoPosB => SetMapItemKey<bool>("TwoPosB", "TwoPosB");
    }
}
