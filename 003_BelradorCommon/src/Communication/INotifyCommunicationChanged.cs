/*
 * Declares a CommunicationChanged event that passes a bool and a DateTimeOffset.
 */
using System;

namespace Belrador.Common.Communication
{
    public interface INotifyCommunicationChanged
    {
        event Action<bool, DateTimeOffset> CommunicationChanged;
    }
}
