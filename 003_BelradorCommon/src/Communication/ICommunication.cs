/*
 * Exposes one read-only flag telling whether communication is currently active.
 */
namespace Belrador.Common.Communication
{
    public interface ICommunication
    {
        bool IsCommunicating
        {
            get;
        }
    }
}
