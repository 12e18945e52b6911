namespace Brivabex.Models.Instruments.E7650
{
    /// <summary>
    /// The valves of both 7650 boards together.
    /// </summary>
    internal interface IValves7650 : IValves16, IValves17
    {
    }
}
