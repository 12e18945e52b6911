using System;
using System.Collections.Generic;
using System.Linq;
using Belrador.Common.Modules.Navigation.Button;
using Belrador.Common.Modules.Navigation.LeftNavBar.Button.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.ItemContainer;
using Belrador.MVVM.Models;
using Belrador.MVVM.Models.Base;
using Prism.Events;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.ViewModels
{
    /// <summary>
    /// The view model of the left nav bar: it builds one item for each entry of the left nav bar
    /// map, joins every item to the buttons it names as navigation parents (top bar buttons, or
    /// left bar buttons for sub-level items), so an item shows only while its parents are selected,
    /// and keeps one selection among the left bar buttons of a group.
    /// </summary>
    public abstract class LeftNavBarViewModelBase<TView> : EventAggregatorBindableBase, IRefreshable
    {
        public List<LeftNavBarItemBase> Collection { get; } = new List<LeftNavBarItemBase>();

        public LeftNavBarViewModelBase(IEventAggregator eventAggregator, IEnumerable<ILeftNavBarItemParameters> itemParameters, IEnumerable<INavButton> topNavButtons) : base(eventAggregator)
        {
            if (itemParameters == null)
                throw new ArgumentNullException(nameof(itemParameters), "Left nav bar map item parameters cannot be null");
            if (topNavButtons == null)
                throw new ArgumentNullException(nameof(topNavButtons), "Top nav buttons cannot be null");

            AddLeftNavBarItems(itemParameters, topNavButtons);
        }

        public void Refresh()
        {
            Collection.ForEach(q => q.Refresh());
        }

        private void AddLeftNavBarItems(IEnumerable<ILeftNavBarItemParameters> itemParameters, IEnumerable<INavButton> topNavButtons)
        {
            itemParameters.Cast<ILeftNavBarItemFactory>()
                .Select(q => q.CreateLeftNavBarItem(EventAggregator))
                .OrderBy(q => q.Index).ToList()
                .ForEach(q => Collection.Add(q));

            // Containers build their own children, which name their parents the same way.
            List<LeftNavBarItemBase> items = Collection.SelectMany(GetItemAndChildren).ToList();
            List<INavButton> buttons = topNavButtons.Concat(items.OfType<INavButton>()).ToList();

            foreach (LeftNavBarItemBase item in items)
            {
                List<INavButton> parents = buttons.Where(q => item.NavigationParentIds?.Contains(q.UniqueId) == true).ToList();
                if (parents.Any())
                    item.SetNavigationParents(parents);
            }

            foreach (var group in items.OfType<LeftNavButtonBase<TView>>().Where(q => q.HasGroup).GroupBy(q => q.GroupId))
            {
                List<INavButton> groupButtons = group.Cast<INavButton>().ToList();
                group.ToList().ForEach(q => q.SetButtonGroup(groupButtons));
            }
        }

        private static IEnumerable<LeftNavBarItemBase> GetItemAndChildren(LeftNavBarItemBase item)
        {
            IEnumerable<LeftNavBarItemBase> children = (item as LeftNavBarItemContainer)?.Collection.SelectMany(GetItemAndChildren);
            return new[] { item }.Concat(children ?? Enumerable.Empty<LeftNavBarItemBase>());
        }
    }
}
