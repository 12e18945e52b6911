/*
 * Contract for objects that can be told to refresh themselves.
 */
namespace Belrador.MVVM.Models
{
    public interface IRefreshable
    {
        void Refresh();
    }
}
