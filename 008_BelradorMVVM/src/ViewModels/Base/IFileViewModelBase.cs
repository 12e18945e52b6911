/*
 * Bindable contract to load from a path or save to the selected path, with an error message.
 */
using System.ComponentModel;

namespace Belrador.MVVM.ViewModels.Base
{
    public interface IFileViewModelBase : INotifyPropertyChanged
    {
        bool LoadFromPath(string path);
        bool SaveToSelectedFilePath();
        string FileErrorMessage { get; }
    }
}
