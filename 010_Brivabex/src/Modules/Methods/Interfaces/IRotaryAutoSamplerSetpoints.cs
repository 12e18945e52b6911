/*
 * Read-only temperature setpoints for RAS1 to RAS3. Each has sample, transfer line and valve
 * values, nine doubles in all.
 */
namespace Brivabex.Modules.Methods.Interfaces
{
    interface IRotaryAutoSamplerSetpoints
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
