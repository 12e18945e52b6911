/*
 * Per-board settings: the board number, the Prism event aggregator, the map, and the directories
 * for settings, calibration data and logs.
 */
using Belrador.SL2.Models.Base;
using Prism.Events;

namespace Belrador.SL2.Models
{
    public interface IUnicardParameters
    {
        byte BoardNumber { get; }
        IEventAggregator EventAggregator { get; }
        MapBase Map { get; }
        string SettingsDirectory { get; }
        string CalibrationDirectory { get; }
        string LogDirectory { get; }
    }
}
