/*
 * Raises DataReceived, the event counterpart of the IDataReceived flag.
 */
using Belrador.SLX.Events.Handlers;

namespace Belrador.SL2.Interfaces
{
    internal interface INotifyDataReceived
    {
        event DataReceivedEventHandler DataReceived;
    }
}
