/*
 * Calibrated encoder voltage, read as a double through ICalibration.
 */
using Belrador.SL2.Models.Base;

namespace Belrador.Instruments.AutoSamplers.Rotary.Interfaces
{
    internal interface IVoltageSensors
    {
        ICalibration<double> EncoderVoltage { get; }
    }
}
