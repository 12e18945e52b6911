/*
 * Construction data for a method item: file extension, sort index, method type, the file view
 * model, and two maps that shape its views.
 */
namespace Belrador.Common.Modules.Method.Item
{
    using Belrador.Common.Modules.Method.Maps;
    using Belrador.Common.Modules.Method.ViewItem;
    using Belrador.MVVM.ViewModels.Base;

    public interface IMethodItemParameters<TMethodType, TViewType>
    {
        string Extension { get; }
        
        int Index { get; }

        TMethodType MethodType { get; }

        /// <summary>
        /// This is a base-class map, unlike the xaml-configured MethodViewItemMap below; both share
        /// the same type pair.
        /// </summary>
        MethodItemViewMapBase<TMethodType, TViewType> MethodViewMap { get; }

        /// <summary>
        /// MethodViewItemMap that is configured via xaml and assists with customing MethodViewItems
        /// </summary>
        MethodViewItemMap<TMethodType, TViewType> MethodViewItemMap { get; }

        IFileViewModelBase ViewModel { get; }
    }
}
