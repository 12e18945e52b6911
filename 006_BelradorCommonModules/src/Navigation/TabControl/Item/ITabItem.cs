/*
 * A view-model wrapper shown as a tab or a toggle view, plus the parameters used to build one for
 * a given view key.
 */
namespace Belrador.Common.Modules.Navigation.TabControl.Item
{
    using System;
    using System.ComponentModel;
    using Belrador.Common.Modules.Navigation.TabControl.Enums;

    public interface ITabItem : INotifyPropertyChanged, IDisposable
    {
        bool IsSelected { get; }

        object ViewModel { get; }

        ViewType ViewType { get; }

        string TemplateName { get; }
    }

    /// <summary>
    /// TView must be an enum
    /// </summary>
    public interface ITabItemParameters<TView>
    {
        TView View { get; }

        /// <summary>
        /// Decides whether the view is handled as a tab item or a toggle view.
        /// </summary>
        ViewType ViewType { get; }

        string TemplateName { get; }
    }
}
