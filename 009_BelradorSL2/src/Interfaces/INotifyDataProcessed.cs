/*
 * Raises DataProcessed; IUnicardDataEvents combines it with the received event and both status
 * flags.
 */
using Belrador.SLX.Events.Handlers;

namespace Belrador.SL2.Interfaces
{
    internal interface INotifyDataProcessed
    {
        event DataProcessedEventHandler DataProcessed;
    }
}
