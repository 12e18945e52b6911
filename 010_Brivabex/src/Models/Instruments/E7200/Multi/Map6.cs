/*
 * Names the channels of board 6: four solenoids, four temperature zones, three calibrated voltage
 * inputs and five bool analog outputs, each getter passing a hardware key and logical name to
 * SetMapItemKey and returning the typed result. The calibration and settings folders are the
 * shared ones, and Unicard6 configures the zones and inputs by these logical names.
 */
using Belrador.SL2;
using Brivabex.Infrastructure.Interfaces;
using Brivabex.Infrastructure.ViewModels;
using Brivabex.Infrastructure.Directories;
using Belrador.SL2.Models.Base;
using Belrador.SL2.Interfaces;
using Paths = Brivabex.Infrastructure.Directories.Paths;

namespace Brivabex.Models.Instruments.E7200.Multi
{
    internal class Map6 : Belrador.SL2.Models.Base.MapBase, IValves6, IAnalogOuts6, ITemperatureZones6, IVoltageSensors
    {
        #region Constructors

        public Map6()
        {

        }
        #endregion

        #region Public Properties

        public override string CalibrationPath
        {
            get { return Paths.Current.Calibration; }
        }
        public override string SettingsPath
        {
            get { return Paths.Current.Configuration; }
        }

        #region Solenoids
        /// <summary>
        /// Solenoids 1 to 4; Unicard6 sets them inverted.
        /// </summary>
        public bool GCSplitValve
        {
            get { return base.SetMapItemKey<bool>("Solenoid1", "GCSplitValve"); }
        }
        public bool EvacReservoir
        {
            get { return base.SetMapItemKey<bool>("Solenoid2", "EvacReservoir"); }
        }

        public bool Unused6v3
        {
            get { return base.SetMapItemKey<bool>("Solenoid3", "Unused6v3"); }
        }
        public bool C2Fan
        {
            get { return base.SetMapItemKey<bool>("Solenoid4", "C2Fan"); }
        }
        #endregion

        #region AnalogIns - Temperatures
        
        /// <summary>
        /// Unicard6 sets CryoTrap1 and CryoTrap2 to Ambient; CryoTrap3 and C2Trap are set up
        /// according to the configured 7200 type.
        /// </summary>
        public ITemperatureZone<double> CryoTrap1
        {
            get { return base.SetMapItemKey<ITemperatureZone<double>>("TemperatureZone1", "CryoTrap1"); }
        }
        public ITemperatureZone<double> CryoTrap2
        {
            get { return base.SetMapItemKey<ITemperatureZone<double>>("TemperatureZone2", "CryoTrap2"); }
        }
        public ITemperatureZone<double> CryoTrap3
        {
            get { return base.SetMapItemKey<ITemperatureZone<double>>("TemperatureZone3", "CryoTrap3"); }
        }
        public ITemperatureZone<double> C2Trap
        {
            get { return base.SetMapItemKey<ITemperatureZone<double>>("TemperatureZone4", "C2Trap"); }
        }
        #endregion

        #region AnalogIns - Voltages

        /// <summary>
        /// Keys are not in channel order: Loop is AnalogIn3, Stream AnalogIn1 and Trap AnalogIn2;
        /// Unicard6 flags all three as voltage sensors with gain 1220 and zero 1.
        /// </summary>
        public ICalibration<double> Loop
        {
            get { return base.SetMapItemKey<ICalibration<double>>("AnalogIn3", "Loop"); }
        }
        public ICalibration<double> Stream
        {
            get { return base.SetMapItemKey<ICalibration<double>>("AnalogIn1", "Stream"); }
        }
        public ICalibration<double> Trap
        {
            get { return base.SetMapItemKey<ICalibration<double>>("AnalogIn2", "Trap"); }
        }

        #endregion

        #region AnalogOuts
        /// <summary>
        /// Analog outputs 1 to 5 read as bool; An4Out and An5Out carry only their channel names.
        /// </summary>
        public bool M1BakeOut
        {
            get { return base.SetMapItemKey<bool>("AnalogOut1", "M1BakeOut"); }
        }
        public bool M1DesorbIn
        {
            get { return base.SetMapItemKey<bool>("AnalogOut2", "M1DesorbIn"); }
        }
        public bool M2DesorbIn
        {
            get { return base.SetMapItemKey<bool>("AnalogOut3", "M2DesorbIn"); }
        }
        public bool An4Out
        {
            get { return base.SetMapItemKey<bool>("AnalogOut4", "An4Out"); }
        }
        public bool An5Out
        {
            get { return base.SetMapItemKey<bool>("AnalogOut5", "An5Out"); }
        }
        #endregion

        #endregion
    }
}
