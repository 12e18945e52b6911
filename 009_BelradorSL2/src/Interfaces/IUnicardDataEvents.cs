/*
 * Received and processed flags and events for one board, tagged with that board's number.
 */
using Belrador.SLX.Events.Handlers;

namespace Belrador.SL2.Interfaces
{
    internal interface IUnicardDataEvents : INotifyDataReceived, INotifyDataProcessed, IDataReceived, IDataProcessed
    {
        byte BoardNumber { get; }
    }
}
