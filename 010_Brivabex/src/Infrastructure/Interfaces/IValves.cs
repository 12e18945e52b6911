namespace Brivabex.Infrastructure.Interfaces
{
    /// <summary>
    /// The valves, fans and analog outputs of the three 7200 boards together.
    /// </summary>
    internal interface IValves : IValves4, IValves5, IValves6
    {
    }
}
