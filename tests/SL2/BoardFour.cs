/*
 * Builds a board 4 controller for tests over a map whose calibration and settings both live in one
 * given folder. BoardFourMap gives each name the channel key it reads through SetMapItemKey.
 * BoardFour passes the map, board number 4 and the port to UnicardController and starts it in the
 * constructor, so a new BoardFour is already running; the tests dispose of it.
 */
using Belrador.SL2.Controllers;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.Base;
using Prism.Events;

namespace Brivabex.Tests.SL2
{
    /// <summary>
    /// The names an instrument gives the channels of its board 4, as the program's maps do.
    /// </summary>
    public interface IBoardFourNames
    {
        bool PurgeValve { get; }
        byte Proportional { get; }
        byte Flow { get; }
        ICalibration<double> Reservoir { get; }
        ICalibration<double> System { get; }
        ICalibration<double> Loop { get; }
        ITemperatureZone<double> Trap { get; }
        bool IsGCReady { get; }
    }

    public sealed class BoardFourMap : MapBase, IBoardFourNames
    {
        /// <summary>
        /// Returned as both the calibration path and the settings path, so both sets of files share
        /// one folder.
        /// </summary>
        readonly string _Folder;

        public BoardFourMap(string folder)
        {
            _Folder = folder;
        }

        public override string CalibrationPath => _Folder;
        public override string SettingsPath => _Folder;

        /// <summary>
        /// The tests look channels up by these names, for example System, Trap and Reservoir, and
        /// each name maps to the raw channel key given here.
        /// </summary>
        public bool PurgeValve => SetMapItemKey<bool>("Solenoid1");
        public byte Proportional => SetMapItemKey<byte>("AnalogOut1");
        public byte Flow => SetMapItemKey<byte>("AnalogOut3");
        public ICalibration<double> Reservoir => SetMapItemKey<ICalibration<double>>("AnalogIn1");
        public ICalibration<double> System => SetMapItemKey<ICalibration<double>>("PressureSensors1");
        public ICalibration<double> Loop => SetMapItemKey<ICalibration<double>>("VoltageSensor1");
        public ITemperatureZone<double> Trap => SetMapItemKey<ITemperatureZone<double>>("TemperatureZone1");
        public bool IsGCReady => SetMapItemKey<bool>("GCIn1");
    }

    /// <summary>
    /// Board 4 as an instrument builds it: the controller over the map, started at once.
    /// </summary>
    public sealed class BoardFour : UnicardController<BoardFourMap>
    {
        public BoardFour(IEventAggregator eventAggregator, string folder, byte comport)
            : base(eventAggregator, new BoardFourMap(folder), 4, comport)
        {
            // Start runs in the constructor, so no caller can use the board before it has started.
            Start();
        }
    }
}
