/*
 * Exposes proportional and dilution valve DAC settings as bytes, so each ranges from 0 to 255.
 */
namespace Brivabex.Infrastructure.Interfaces
{
    internal interface IProportionalValve
    {
        byte ProportionalValveDAC { get; }
        byte DilutionValveDAC { get; }
    }
}
