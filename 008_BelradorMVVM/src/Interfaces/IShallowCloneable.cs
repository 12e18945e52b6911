/*
 * Contract for producing a shallow copy typed as T.
 */
namespace Belrador.MVVM.Interfaces
{
    public interface IShallowCloneable<T>
    {
        T ShallowClone();
    }
}
