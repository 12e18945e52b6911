namespace Brivabex.Infrastructure.Interfaces
{
    /// <summary>
    /// The heated and cryogenic zones of the three 7200 boards together.
    /// </summary>
    internal interface ITemperatureZones : ITemperatureZones4, ITemperatureZones5, ITemperatureZones6
    {
    }
}
