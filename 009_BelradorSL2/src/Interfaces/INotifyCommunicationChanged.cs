using Belrador.SLX.Events.Handlers;

namespace Belrador.SL2.Interfaces
{
    /// <summary>
    ///   Provides a mechanism for any item to raise a <see cref="CommunicationChanged"/> event.
    /// </summary>
    public interface INotifyCommunicationChanged
    {
        /// <summary>
        /// Occurs when [communication changed].
        /// </summary>
        event CommunicationChangedEventHandler CommunicationChanged;
    }
}
