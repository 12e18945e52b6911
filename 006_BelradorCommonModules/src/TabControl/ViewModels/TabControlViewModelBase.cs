/*
 * Builds the tab list once, at construction, from a set of tab parameters. It skips every entry
 * whose ViewType is ToggleView and pairs each remaining one with the view model the map returns
 * for its view. GetTabItem then finds a tab by its view.
 */
using Belrador.MVVM.Models.Base;
using Belrador.Common.Modules.Navigation.TabControl.Enums;
using Belrador.Common.Modules.Navigation.TabControl.Item;
using Belrador.Common.Modules.Navigation.Maps;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrador.Common.Modules.TabControl.ViewModels
{
    public abstract class TabControlViewModelBase<TView> : EventAggregatorBindableBase
    {
        public List<TabItem<TView>> Collection { get; } = new List<TabItem<TView>>();

        public TabControlViewModelBase(IEventAggregator eventAggregator, IEnumerable<ITabItemParameters<TView>> tabItemParameters, ViewModelMapBase<TView> viewModelMap) : base(eventAggregator)
        {
            AddTabItems(tabItemParameters, viewModelMap);
        }

        public ITabItem GetTabItem(TView view)
        {
            // Returns null when no tab has that view, and the first match when several do.
            return Collection.FirstOrDefault(q => q.View.Equals(view));
        }

        private void AddTabItems(IEnumerable<ITabItemParameters<TView>> tabItemParameters, ViewModelMapBase<TView> viewModelMap)
        {
            if (tabItemParameters == null)
                throw new ArgumentNullException("tabItemParameters", "Tab item parameters cannot be null");
            if (tabItemParameters.Any() == false)
                throw new ArgumentException("Tab item parameters cannot be empty", "tabItemParameters");
            if (viewModelMap == null)
                throw new ArgumentNullException("viewModelMap", "View Model map cannot be null");

            // The items are built in a separate list first, so if the map lookup or a TabItem
            // constructor throws, Collection is left empty. If every entry is a ToggleView,
            // Collection ends up empty without any error.
            List<TabItem<TView>> tabItems = new List<TabItem<TView>>();
            tabItemParameters
                .Where(q => q.ViewType != ViewType.ToggleView)
                .ToList()
                .ForEach(q => tabItems
                .Add(new TabItem<TView>(EventAggregator, q, viewModelMap[q.View])));

            tabItems.ForEach(q => Collection.Add(q));
        }
    }
}
