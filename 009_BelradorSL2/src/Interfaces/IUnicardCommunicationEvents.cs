/*
 * Internal communication surface, tagged with the board number it belongs to.
 */
using Belrador.Common.Communication;

namespace Belrador.SL2.Interfaces
{
    internal interface IUnicardCommunicationEvents : ICommunication, INotifyCommunicationChanged
    {
        byte BoardNumber { get; }
    }
}
