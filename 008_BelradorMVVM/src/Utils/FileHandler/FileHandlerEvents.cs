/*
 * Delegate signatures for file events: the loaded handler receives the loaded data model, and the
 * others receive the file name.
 */
namespace Belrador.MVVM.Utils.FileHandler
{
    public delegate void FileLoadedHandler<TDataModel>(object sender, TDataModel dataModel);
    public delegate void FileLoadingHandler(object sender, string fileName);
    public delegate void FileSavedHandler(object sender, string fileName);
    public delegate void FileSavingHandler(object sender, string fileName);
}
