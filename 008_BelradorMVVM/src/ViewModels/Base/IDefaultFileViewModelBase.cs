/*
 * Contract for view models with a default file location, which load from it and save to it, each
 * returning a bool.
 */
namespace Belrador.MVVM.ViewModels.Base
{
    public interface IDefaultFileViewModelBase
    {
        string DefaultFilePath { get; }
        string DefaultFolder { get; }
        string DefaultExtension { get; }
        bool LoadDefaultFile();
        bool SaveToDefaultFile();
    }
}
