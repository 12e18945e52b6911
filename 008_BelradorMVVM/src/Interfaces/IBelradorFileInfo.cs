/*
 * Bindable file status: the last save time as text, whether a save is needed, and a message about
 * it.
 */
using System.ComponentModel;

namespace Belrador.MVVM.Interfaces
{
    public interface IBelradorFileInfo : INotifyPropertyChanged
    {
        string FileSavedAt { get; }
        bool RequireSave { get; }
        string RequireSaveMessage { get; }
    }
}
