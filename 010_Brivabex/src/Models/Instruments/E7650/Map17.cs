/*
 * Maps the channels of board 17 to logical names, the same way Map16 does for board 16. Channel
 * keys such as Solenoid1 or TemperatureZone1 repeat those of Map16, but the logical names are all
 * different. That lets TemperatureZones resolve zones from either board with one lookup by name.
 */
using Belrador.Common;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.Base;
using Brivabex.Infrastructure.Directories;

namespace Brivabex.Models.Instruments.E7650
{
    internal class Map17 : MapBase, IValves17, ITemperatureZones17
    {
        public Map17()
        {
        }

        public override string CalibrationPath => Paths.Current.Calibration;

        public override string SettingsPath => Paths.Current.Configuration;

        #region Solenoids

        public bool BV1 => SetMapItemKey<bool>("Solenoid1", nameof(BV1));

        public bool BV2 => SetMapItemKey<bool>("Solenoid2", nameof(BV2));

        public bool BV3 => SetMapItemKey<bool>("Solenoid3", nameof(BV3));

        public bool BV4 => SetMapItemKey<bool>("Solenoid4", nameof(BV4));

        #endregion Solenoids

        #region Temperature Zones

        public ITemperatureZone<double> Loop => SetMapItemKey<ITemperatureZone<double>>("TemperatureZone1", nameof(Loop));

        public ITemperatureZone<double> Junction => SetMapItemKey<ITemperatureZone<double>>("TemperatureZone2", nameof(Junction));

        public ITemperatureZone<double> TransferLineTo7200 => SetMapItemKey<ITemperatureZone<double>>("TemperatureZone3", nameof(TransferLineTo7200));

        public ITemperatureZone<double> Aux2 => SetMapItemKey<ITemperatureZone<double>>("TemperatureZone4", nameof(Aux2));

        #endregion Temperature Zones
    }
}
