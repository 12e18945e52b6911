/*
 * Gives names to the hardware channels of a 7032D instrument by implementing its I7032D…
 * interfaces and ITemperatureZones. Each property passes a channel key and a role name to
 * RotaryMapBase.SetMapItemKey and returns the result typed as the property needs. The properties
 * are expression-bodied, so SetMapItemKey runs again on every read. Calibration and settings paths
 * go unchanged to the base constructor. InjectGasValve is the only member that does not call
 * SetMapItemKey.
 */
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.Base;
using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces;
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D;
using Belrador.SL2.Controllers;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.Base;

namespace Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032D
{
    public sealed class Instrument7032DMap : RotaryMapBase,
        I7032DAnalogOuts,
        I7032DGCInputs,
        I7032DGCOutputs,
        I7032DLEDs,
        I7032DTemperatureZones,
        ITemperatureZones,
        I7032DValves,
        I7032DVoltageSensors,
        I7032DPressureSensors
    {
        public Instrument7032DMap(string calibrationPath, string settingsPath) : base(calibrationPath, settingsPath)
        {
        }

        #region VoltageSensors

        /// <summary>
        /// Channel keys here are not in role order: Stream uses VoltageSensor3 and Loop uses
        /// VoltageSensor1.
        /// </summary>
        public ICalibration<double> Stream => SetMapItemKey<ICalibration<double>>("VoltageSensor3", "Stream");
        public ICalibration<double> Loop => SetMapItemKey<ICalibration<double>>("VoltageSensor1", "Loop");

        #endregion

        #region Valves

        /// <summary>
        /// The four valve roles take Solenoid1 to Solenoid4 in order.
        /// </summary>
        public bool ThreeWayValve => SetMapItemKey<bool>("Solenoid1", "ThreeWayValve");
        public bool PressurizeValve => SetMapItemKey<bool>("Solenoid2", "PressurizeValve");
        public bool CryoValve => SetMapItemKey<bool>("Solenoid3", "CryoValve");
        public bool BackFlushControlValve => SetMapItemKey<bool>("Solenoid4", "BackFlushControlValve");

        #endregion

        #region TemperatureZones

        /// <summary>
        /// TemperatureZone2 is the only temperature zone this map names.
        /// </summary>
        public ITemperatureZone<double> Cryofocuser => SetMapItemKey<ITemperatureZone<double>>("TemperatureZone2", "Cryofocuser");

        #endregion

        #region Analog Out

        /// <summary>
        /// A boolean role placed on an analog output channel.
        /// </summary>
        public bool GCSplitValve => SetMapItemKey<bool>("AnalogOut1", "GCSplitValve");

        #endregion

        #region AnalogIn

        /// <summary>
        /// The six analog inputs map one to one, from AnalogIn1 to AnalogIn6.
        /// </summary>
        public ICalibration<double> An1In => SetMapItemKey<ICalibration<double>>("AnalogIn1", "An1In");
        public ICalibration<double> An2In => SetMapItemKey<ICalibration<double>>("AnalogIn2", "An2In");
        public ICalibration<double> An3In => SetMapItemKey<ICalibration<double>>("AnalogIn3", "An3In");
        public ICalibration<double> An4In => SetMapItemKey<ICalibration<double>>("AnalogIn4", "An4In");
        public ICalibration<double> An5In => SetMapItemKey<ICalibration<double>>("AnalogIn5", "An5In");
        public ICalibration<double> An6In => SetMapItemKey<ICalibration<double>>("AnalogIn6", "An6In");

        #endregion

        #region PressureSensors

        /// <summary>
        /// The channel keys use the plural form "PressureSensors1" and "PressureSensors2".
        /// </summary>
        public ICalibration<double> P1 => SetMapItemKey<ICalibration<double>>("PressureSensors1", "P1");
        public ICalibration<double> P2 => SetMapItemKey<ICalibration<double>>("PressureSensors2", "P2");

        #endregion

        #region GCInputs

        /// <summary>
        /// GC ready inputs A and B take GCIn1 and GCIn2. The matching start outputs below take
        /// GCOut1 and GCOut2.
        /// </summary>
        public bool IsGCReadyA => SetMapItemKey<bool>("GCIn1", "IsGCReadyA");
        public bool IsGCReadyB => SetMapItemKey<bool>("GCIn2", "IsGCReadyB");

        #endregion

        #region GCOutputs

        public bool GCStartA => SetMapItemKey<bool>("GCOut1", "GCStartA");
        public bool GCStartB => SetMapItemKey<bool>("GCOut2", "GCStartB");

        #endregion

        #region LEDs

        public bool IsSequenceRunning => SetMapItemKey<bool>("LED1", "IsSequenceRunning");
        public bool IsPressurizingCanister => SetMapItemKey<bool>("LED2", "IsPressurizingCanister");

        #endregion

        #region TwoPosition

        /// <summary>
        /// Two-position roles A and B take keys TwoPosA and TwoPosB.
        /// </summary>
        public bool TwoPositionA => SetMapItemKey<bool>("TwoPosA", "TwoPositionA");
        public bool TwoPositionB => SetMapItemKey<bool>("TwoPosB", "TwoPositionB");

        #endregion

        #region Implementation of I7032DValves

        /// <summary>
        /// Explicit implementation, reachable only through an I7032DValves reference. It always
        /// returns false and names no channel.
        /// </summary>
        bool I7032DValves.InjectGasValve => false;

        #endregion
    }
}
