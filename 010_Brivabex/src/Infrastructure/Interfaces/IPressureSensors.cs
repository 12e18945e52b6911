namespace Brivabex.Infrastructure.Interfaces
{
    /// <summary>
    /// The system and reservoir pressures of the 7200 boards together.
    /// </summary>
    internal interface IPressureSensors : IPressureSensors4, IPressureSensors5
    {
    }
}
