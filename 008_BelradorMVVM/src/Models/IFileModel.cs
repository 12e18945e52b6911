/*
 * File model contract: can be shallow-cloned as T and reset to default values.
 */
using Belrador.MVVM.Interfaces;

namespace Belrador.MVVM.Models
{
    public interface IFileModel<T> : IShallowCloneable<T>
    {
        void SetDefaultValues();
    }
}
