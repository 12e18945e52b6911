/*
 * Contract to load the default file and return a shallow clone of the underlying model.
 */
namespace Belrador.MVVM.ViewModels
{
    public interface IFileViewModel<TModel>
    {
        bool LoadDefaultFile();
        TModel ShallowCloneOfUnderLyingModel();
    }
}
