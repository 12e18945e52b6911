namespace Belrador.Common.Communication
{
    /// <summary>
    /// A device link whose communicating state can be read and watched.
    /// </summary>
    public interface ICommunicationListener : ICommunication, INotifyCommunicationChanged
    {
    }
}
