/*
 * Contract for a file handler that raises events before and after loading and saving.
 */
namespace Belrador.MVVM.Utils.FileHandler
{
    public interface IFileHandler<TDataModel>
    {
        event FileLoadedHandler<TDataModel> FileLoaded;
        event FileLoadingHandler FileLoading;
        event FileSavedHandler FileSaved;
        event FileSavingHandler FileSaving;
    }
}
