namespace Brivabex.Models.Instruments.E7650
{
    /// <summary>
    /// The heated zones of both 7650 boards together.
    /// </summary>
    public interface ITemperatureZones7650 : ITemperatureZones16, ITemperatureZones17
    {
    }
}
