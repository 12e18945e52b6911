namespace Belrador.Common.Modules.Method.Item
{
    using System.ComponentModel;
    using Belrador.MVVM.ViewModels.Base;

    /// <summary>
    /// One method file entry: its extension, its sort position, and the view model that edits it.
    /// </summary>
    public interface IMethodItem : INotifyPropertyChanged
    {
        /// <summary>
        /// The file extension this item handles.
        /// </summary>
        string Extension { get; }
        
        /// <summary>
        /// Represents the index with which a user would most likely want to sort
        /// the items
        /// </summary>
        int Index { get; }
        /// <summary>
        /// The file view model that edits this method.
        /// </summary>
        IFileViewModelBase ViewModel { get; }
    }
}
