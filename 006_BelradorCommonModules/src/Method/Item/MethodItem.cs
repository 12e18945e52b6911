/*
 * Wraps one method entry. MethodItem exposes the extension, index, method type and file view model
 * held in an IMethodItemParameters, and builds one MethodViewItem for each entry of the method's
 * view map. MethodItemParameters takes the method type and extension from the first entry of that
 * view map. While building views, MethodItem records each new view item in the shared
 * MethodViewItemMap and gives all of them a single CurrentMethodChangedSubscriber bound to the
 * caller's filter.
 */
namespace Belrador.Common.Modules.Method.Item
{
    using Belrador.Common.Modules.Method.Maps;
    using Belrador.Common.Modules.Method.Models;
    using Belrador.Common.Modules.Method.ViewItem;
    using Belrador.MVVM.Models.Base;
    using Belrador.MVVM.ViewModels;
    using Belrador.MVVM.ViewModels.Base;
    using Prism.Events;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public sealed class MethodItem<TMethodType, TViewType> : EventAggregatorBindableBase, IMethodItem<TMethodType, TViewType>
    {
        #region Fields

        private IMethodItemParameters<TMethodType, TViewType> _Parameters;

        #endregion Fields

        #region Constructors

        public MethodItem(IEventAggregator eventAggregator, IMethodItemParameters<TMethodType, TViewType> parameters, string filter) : base(eventAggregator)
        {
            // Must be assigned before CreateViews runs, because CreateViews reads ViewModel, which
            // reads _Parameters.
            _Parameters = parameters;
            Views = CreateViews(parameters.MethodViewMap, parameters.MethodViewItemMap, filter);
        }

        #endregion Constructors

        #region Properties

        public string Extension => _Parameters.Extension;
        public int Index => _Parameters.Index;





        public TMethodType MethodType => _Parameters.MethodType;
        public IFileViewModelBase ViewModel => _Parameters.ViewModel;
        public IEnumerable<IMethodViewItem<TMethodType, TViewType>> Views { get; }

        #endregion Properties

        #region Methods

        private IEnumerable<IMethodViewItem<TMethodType, TViewType>> CreateViews(MethodItemViewMapBase<TMethodType,TViewType> viewMap, MethodViewItemMap<TMethodType,
            TViewType> viewItemMap, string filter)
        {
            // An empty view map throws here, so a constructed MethodItem has at least one view.
            if (viewMap == null || !viewMap.Any()) throw new ArgumentException("viewMap cannot be null or empty");

            // One subscriber per MethodItem is shared by all its views, so a single published
            // event updates every view of this method.
            CurrentMethodChangedSubscriber currentMethodChangedSubscriber = new CurrentMethodChangedSubscriber(EventAggregator, filter);

            List<IMethodViewItem<TMethodType, TViewType>> viewItems = new List<IMethodViewItem<TMethodType, TViewType>>();
            foreach (var item in viewMap)
            {
                var viewItem = new MethodViewItem<TMethodType, TViewType>(EventAggregator, ViewModel, item, currentMethodChangedSubscriber);
                // Each view is also recorded in the shared map, keyed by view type.
                // MapMethodViewItem swallows failures, so the view is still added to Views.
                viewItemMap.MapMethodViewItem(viewItem);
                viewItems.Add(viewItem);
            }
            return viewItems;
        }

        #endregion Methods
    }

    public sealed class MethodItemParameters<TMethodType, TViewType> : IMethodItemParameters<TMethodType, TViewType>
    {
        #region Constructors

        public MethodItemParameters(int index, MethodItemViewMapBase<TMethodType, TViewType> methodViewMap, MethodViewItemMap<TMethodType, TViewType> methodViewItemMap, IFileViewModelBase viewModel)
        {
            Index = index;
            // This check runs before First() below, which would otherwise throw
            // InvalidOperationException on an empty map.
            if (methodViewMap == null || !methodViewMap.Any()) throw new ArgumentException("methodViewMap cannot be null or empty");
            MethodViewMap = methodViewMap;
            MethodViewItemMap = methodViewItemMap;
            // Method type and extension come from the first view entry. Entries added through
            // MethodItemViewMapBase.AddMapItem all carry the same two values.
            MethodType = MethodViewMap.First().MethodType;
            Extension = MethodViewMap.First().Extension;
            ViewModel = viewModel;
        }

        #endregion Constructors

        #region Properties

        public string Extension { get; }
        public int Index { get; }
        public TMethodType MethodType { get; }
        public IFileViewModelBase ViewModel { get; }
        public MethodItemViewMapBase<TMethodType, TViewType> MethodViewMap { get; }

        #endregion Properties

        #region Maps
        public MethodViewItemMap<TMethodType, TViewType> MethodViewItemMap { get; }
        #endregion Maps
    }
}
