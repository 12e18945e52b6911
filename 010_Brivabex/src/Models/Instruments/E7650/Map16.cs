/*
 * Maps the channels of board 16 to logical names. Each property passes a board channel key and its
 * own name to SetMapItemKey. The wrapper classes look components up by those logical names. Zone
 * numbering does not follow the property order: Gripper is zone 1, TransferLine 2, Oven 3 and Aux1
 * 4. Calibration and settings files are found through the shared Paths directories.
 */
using Belrador.Common;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.Base;
using Brivabex.Infrastructure.Directories;

namespace Brivabex.Models.Instruments.E7650
{
    internal class Map16 : MapBase, IValves16, ITemperatureZones16, IMixingOven, IGCStart, IIsGCReady
	{
		public Map16()
		{
		}

		public override string CalibrationPath => Paths.Current.Calibration;

		public override string SettingsPath => Paths.Current.Configuration;

		#region Temperature Zones

		public ITemperatureZone<double> Aux1 => SetMapItemKey<ITemperatureZone<double>>("TemperatureZone4", nameof(Aux1));

		public ITemperatureZone<double> Gripper => SetMapItemKey<ITemperatureZone<double>>("TemperatureZone1", nameof(Gripper));

		public ITemperatureZone<double> Oven => SetMapItemKey<ITemperatureZone<double>>("TemperatureZone3", nameof(Oven));

		public ITemperatureZone<double> TransferLine => SetMapItemKey<ITemperatureZone<double>>("TemperatureZone2", nameof(TransferLine));

		#endregion Temperature Zones

		#region Solenoids

		/// <summary>
		/// Solenoids 1 to 4 of this board; Unicard16 marks its solenoids as inverted.
		/// </summary>
		public bool LoopValve => SetMapItemKey<bool>("Solenoid1", nameof(LoopValve));

		public bool Pressurize => SetMapItemKey<bool>("Solenoid2", nameof(Pressurize));

		public bool Sample => SetMapItemKey<bool>("Solenoid3", nameof(Sample));

		public bool IntStd => SetMapItemKey<bool>("Solenoid4", nameof(IntStd));

		#endregion Solenoids

		#region GC Outputs

		/// <summary>
		/// GC start outputs; GCReady drives them as a pair.
		/// </summary>
		public bool GCStartA => SetMapItemKey<bool>("GCOut1", nameof(GCStartA));

        #endregion GC Outputs

        #region GC Outputs

        public bool GCStartB => SetMapItemKey<bool>("GCOut2", nameof(GCStartB));

        #endregion GC Outputs

        #region 7200 GC Inputs

        public bool IsGCReadyA => SetMapItemKey<bool>("GCIn1", nameof(IsGCReadyA));

		public bool IsGCReadyB => SetMapItemKey<bool>("GCIn2", nameof(IsGCReadyB));

        #endregion 7200 GC Inputs

        #region Mixing Oven

        /// <summary>
        /// Analog output 6 feeds the mixing oven; MixingOven resolves it by this logical name.
        /// </summary>
        public IComponentSetValue<byte> MixingOvenDAC => SetMapItemKey<IComponentSetValue<byte>>("AnalogOut6", nameof(MixingOvenDAC));

        #endregion Mixing Oven
    }
}
