/*
 * Nine double setpoints, one for each of the sample, transfer line and valve zones on each of
 * three RAS units. Unlike the idle setpoints, which are int, these are double.
 */
namespace Belrador.Instruments.AutoSamplers.Rotary.Interfaces
{
    public interface IRotaryAutoSamplerMethodSetpoints
    {
        double RAS1SampleTemperature { get; }

        double RAS1TransferLineTemperature { get; }

        double RAS1ValveTemperature { get; }

        double RAS2SampleTemperature { get; }

        double RAS2TransferLineTemperature { get; }

        double RAS2ValveTemperature { get; }

        double RAS3SampleTemperature { get; }

        double RAS3TransferLineTemperature { get; }

        double RAS3ValveTemperature { get; }
    }
}
