/*
 * Names the channels of board 4: each getter hands SetMapItemKey a hardware key, such as Solenoid1
 * or TemperatureZone3, together with a logical name and returns the result typed as bool,
 * calibration or temperature zone. The logical names are the ones Unicard4 uses to configure the
 * System sensor and the four zones. The class meets the valve, analog-out, pressure, temperature,
 * GC start, GC ready and LED interfaces through these getters, and its calibration and settings
 * paths come from the shared Paths object.
 */
using System;
using Belrador.SL2;
using Brivabex.Infrastructure.ViewModels;
using Brivabex.Infrastructure.Interfaces;
using Brivabex.Infrastructure.Directories;
using Belrador.SL2.Models.Base;
using Belrador.SL2.Interfaces;
using Paths = Brivabex.Infrastructure.Directories.Paths;

namespace Brivabex.Models.Instruments.E7200.Multi
{
    internal class Map4 : Belrador.SL2.Models.Base.MapBase, IValves4, IAnalogOuts4, IPressureSensors4, ITemperatureZones4, 
        IGCStart, IIsGCReady, ILEDs
    {
        #region Constructors

        public Map4()
        {

        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Board 4 reads calibration and settings from the same shared folders as boards 5 and 6.
        /// </summary>
        public override String CalibrationPath
        {
            get { return Paths.Current.Calibration; }
        }
        public override String SettingsPath
        {
            get { return Paths.Current.Configuration; }
        }

        #region Solenoids
        /// <summary>
        /// Solenoids 1 to 4 in order; Unicard4 calls SetIsSolenoidsInversed(true) for this board.
        /// </summary>
        public bool ResIsoValve
        {
            get { return base.SetMapItemKey<bool>("Solenoid1", "ResIsoValve"); }
        }
        public bool PumpIsoValve
        {
            get { return base.SetMapItemKey<bool>("Solenoid2", "PumpIsoValve"); }
        }
        public bool InjectGas
        {
            get { return base.SetMapItemKey<bool>("Solenoid3", "InjectGas"); }
        }
        public bool Unused4v4
        {
            get { return base.SetMapItemKey<bool>("Solenoid4", "Unused4v4"); }
        }
        #endregion

        #region AnalogIns - Pressures

        /// <summary>
        /// Unicard4 looks this sensor up by the name System and sets its range to 50, so the name
        /// must stay in step there.
        /// </summary>
        public ICalibration<Double> System
        {
            get { return base.SetMapItemKey<ICalibration<Double>>("PressureSensors1", "System"); }
        }
        #endregion

        #region AnalogIns - Temperatures

        /// <summary>
        /// Zone keys 1 to 4 map to Trap1, M1BulkHead, BackRotary and GCTransferLine; Unicard4
        /// configures each by these names, so renaming one here means renaming it there.
        /// </summary>
        public ITemperatureZone<Double> Trap1
        {
            get { return base.SetMapItemKey<ITemperatureZone<Double>>("TemperatureZone1", "Trap1"); }
        }
        public ITemperatureZone<Double> M1BulkHead
        {
            get { return base.SetMapItemKey<ITemperatureZone<Double>>("TemperatureZone2", "M1BulkHead"); }
        }
        public ITemperatureZone<Double> BackRotary
        {
            get { return base.SetMapItemKey<ITemperatureZone<Double>>("TemperatureZone3", "BackRotary"); }
        }
        public ITemperatureZone<Double> GCTransferLine
        {
            get { return base.SetMapItemKey<ITemperatureZone<Double>>("TemperatureZone4", "GCTransferLine"); }
        }
        #endregion

        #region GCOuts
        /// <summary>
        /// GCOut1 carries GCStartA; Unicard4 calls SetIgnoreGCOut1Shutdown(true) for this board.
        /// </summary>
        public bool GCStartA
        {
            get { return base.SetMapItemKey<bool>("GCOut1", "GCStartA"); }
        }
        public bool GCStartB
        {
            get { return base.SetMapItemKey<bool>("GCOut2", "GCStartB"); }
        }
        #endregion

        #region GCInputs
        /// <summary>
        /// GC ready inputs; Unicard4 sets their contact type from the configured GC type.
        /// </summary>
        public bool IsGCReadyA
        {
            get { return base.SetMapItemKey<bool>("GCIn1", "IsGCReadyA"); }
        }
        public bool IsGCReadyB
        {
            get { return base.SetMapItemKey<bool>("GCIn2", "IsGCReadyB"); }
        }
        #endregion

        #region LEDs
        public bool Preconcentrating
        {
            get { return base.SetMapItemKey<bool>("LED1", "Preconcentrating"); }
        }
        public bool Pressurizing
        {
            get { return base.SetMapItemKey<bool>("LED2", "Pressurizing"); }
        }
        #endregion

        #region AnalogOuts
        /// <summary>
        /// Analog outputs 1 to 5 are read as bool here, unlike the byte outputs on board 5.
        /// </summary>
        public bool CtsEvacControlValve
        {
            get { return base.SetMapItemKey<bool>("AnalogOut1", "CtsEvacControlValve"); }
        }
        public bool CtsPressureFillGasValve
        {
            get { return base.SetMapItemKey<bool>("AnalogOut2", "CtsPressureFillGasValve"); }
        }
        public bool CtsPumpIsoValve
        {
            get { return base.SetMapItemKey<bool>("AnalogOut3", "CtsPumpIsoValve"); }
        }
        public bool CtsResIsoValve
        {
            get { return base.SetMapItemKey<bool>("AnalogOut4", "CtsResIsoValve"); }
        }
        public bool CtsEvacReservoir
        {
            get { return base.SetMapItemKey<bool>("AnalogOut5", "CtsEvacReservoir"); }
        }
        #endregion

        #endregion
    }
}
