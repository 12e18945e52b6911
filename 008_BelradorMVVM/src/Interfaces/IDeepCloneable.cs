/*
 * Deep-copy contracts: one returns object, the other returns a typed copy.
 */
namespace Belrador.MVVM.Interfaces
{
    public interface IDeepCloneable { object DeepClone(); }

    public interface IDeepCloneable<T> { T DeepClone(); }
}
