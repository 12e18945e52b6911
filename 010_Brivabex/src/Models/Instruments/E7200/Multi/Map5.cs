/*
 * Names the channels of board 5: each getter passes a hardware key and a logical name to
 * SetMapItemKey and returns the result typed for its role. It gives four solenoids, a Reservoir
 * pressure input, four temperature zones, two byte analog outputs, aux start and aux ready pairs
 * on the GC lines and a sixth analog output, which Unicard5 and the board interfaces reach by
 * name.
 */
using System;
using Belrador.SL2;
using Brivabex.Infrastructure.Interfaces;
using Brivabex.Infrastructure.ViewModels;
using Brivabex.Infrastructure.Directories;
using Belrador.SL2.Models.Base;
using Belrador.SL2.Interfaces;
using Paths = Brivabex.Infrastructure.Directories.Paths;

namespace Brivabex.Models.Instruments.E7200.Multi
{
    internal class Map5 : Belrador.SL2.Models.Base.MapBase, IValves5, IAnalogOuts5, IPressureSensors5, ITemperatureZones5, IProportionalValve, IAuxStart, IIsAuxReady
    {
        #region Constructors

        public Map5()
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
        /// Solenoids 1 to 4; Unicard5 sets them inverted.
        /// </summary>
        public bool EvacControlValve
        {
            get { return base.SetMapItemKey<bool>("Solenoid1", "EvacControlValve"); }
        }
        public bool PressureFillGasValve
        {
            get { return base.SetMapItemKey<bool>("Solenoid2", "PressureFillGasValve"); }
        }
        public bool C2McctsFan
        {
            get { return base.SetMapItemKey<bool>("Solenoid3", "C2McctsFan"); }
        }
        public bool MasterCryoValve
        {
            get { return base.SetMapItemKey<bool>("Solenoid4", "MasterCryoValve"); }
        }
        #endregion

        #region AnalogIns - Pressures
        /// <summary>
        /// Mapped to an analog input key, not a PressureSensors key as on board 4; Unicard5 sets it
        /// up as a pressure sensor with range 15.
        /// </summary>
        public ICalibration<double> Reservoir
        {
            get { return base.SetMapItemKey<ICalibration<double>>("AnalogIn2", "Reservoir"); }
        }
        #endregion

        #region AnalogIns - Temperatures

        /// <summary>
        /// Trap2, M2BulkHead, FrontRotary and SampleTransferLine are the names Unicard5 configures,
        /// so they must match there.
        /// </summary>
        public ITemperatureZone<double> Trap2
        {
            get { return base.SetMapItemKey<ITemperatureZone<double>>("TemperatureZone1", "Trap2"); }
        }
        public ITemperatureZone<double> M2BulkHead
        {
            get { return base.SetMapItemKey<ITemperatureZone<double>>("TemperatureZone2", "M2BulkHead"); }
        }
        public ITemperatureZone<Double> FrontRotary
        {
            get { return base.SetMapItemKey<ITemperatureZone<double>>("TemperatureZone3", "FrontRotary"); }
        }
        public ITemperatureZone<Double> SampleTransferLine
        {
            get { return base.SetMapItemKey<ITemperatureZone<double>>("TemperatureZone4", "SampleTransferLine"); }
        }
        #endregion

        #region AnalogOuts

        /// <summary>
        /// Typed byte rather than bool, so these two outputs carry a value from 0 to 255 instead of
        /// on or off.
        /// </summary>
        public byte DilutionValveDAC
        {
            get { return base.SetMapItemKey<byte>("AnalogOut1", "DilutionValveDAC"); }
        }

        public byte ProportionalValveDAC
        {
            get { return base.SetMapItemKey<byte>("AnalogOut2", "ProportionalValveDAC"); }
        }

        #endregion

        #region GCOuts
        /// <summary>
        /// On this board the GC output and input keys carry the aux start and aux ready signals.
        /// </summary>
        public bool AuxStartA
        {
            get { return base.SetMapItemKey<bool>("GCOut1", "AuxStartA"); }
        }
        public bool AuxStartB
        {
            get { return base.SetMapItemKey<bool>("GCOut2", "AuxStartB"); }
        }
        #endregion

        #region GCInputs
        public bool IsAuxReadyA
        {
            get { return base.SetMapItemKey<bool>("GCIn1", "IsAuxReadyA"); }
        }
        public bool IsAuxReadyB
        {
            get { return base.SetMapItemKey<bool>("GCIn2", "IsAuxReadyB"); }
        }
        #endregion

        #region U1AO6
        /// <summary>
        /// A sixth analog output, kept outside the numbered AnalogOuts block.
        /// </summary>
        public bool CtsLoopFlush
        {
            get { return base.SetMapItemKey<bool>("AnalogOut6", "CtsLoopFlush"); }
        }
        #endregion

        #endregion
    }
}
