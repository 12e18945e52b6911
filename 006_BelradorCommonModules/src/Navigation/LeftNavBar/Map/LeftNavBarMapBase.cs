/*
 * Base for a map of left-bar entries keyed by each entry's UniqueId. Subclasses fill the map
 * through AddMapItem. Before an entry is stored, any navigation button in it, or among a
 * container's direct children, is also registered with the shared NavigationMap. Section factories
 * are given parent ids, either directly or by looking up top-bar buttons by type or name in the
 * first top-bar map that holds them. MapMethodModule adds a load/save container and then one
 * navigation button per method view. Process and view-model lookups go to the maps passed in.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Belrador.Common.Modules.Map.Base;
using Belrador.Common.Modules.Method.ViewItem;
using Belrador.Common.Modules.Method.ViewModels;
using Belrador.Common.Modules.Navigation.Button.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Button.Navigation;
using Belrador.Common.Modules.Navigation.LeftNavBar.Factory.Parameters;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.ItemContainer;
using Belrador.Common.Modules.Navigation.Maps;
using Belrador.Common.Modules.Navigation.TopNavBar.Enums;
using Belrador.Common.Modules.Navigation.TopNavBar.Map;
using Belrador.Common.Modules.Navigation.Utils;
using Belrador.Common.Modules.Process.Commands;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.Map
{
    public abstract class LeftNavBarMapBase<TProcessType, TView> : GenericMapBase<Guid, ILeftNavBarItemParameters>
    {
        //*************************************************************************
        //public/protected methods
        //*************************************************************************
        #region Constructor
        public LeftNavBarMapBase(ProcessMapBase<TProcessType> processMap, ViewModelMapBase<TView> viewModelMap, TopNavBarMapBase<TView> topNavBarMap)
            :
                this(processMap, viewModelMap, new List<TopNavBarMapBase<TView>> { topNavBarMap })
        {

        }

        /// <summary>
        /// The constructors guarantee this list holds at least one top-bar map. Lookups search it
        /// in order.
        /// </summary>
        private readonly List<TopNavBarMapBase<TView>> _TopNavBarMaps = new List<TopNavBarMapBase<TView>>();

        public LeftNavBarMapBase(ProcessMapBase<TProcessType> processMap, ViewModelMapBase<TView> viewModelMap, IEnumerable<TopNavBarMapBase<TView>> topNavBarMaps)
        {
            _ProcessMap = processMap ?? throw new ArgumentNullException("processMap");
            _ViewModelMap = viewModelMap ?? throw new ArgumentNullException("viewModelMap");

            // Any() is evaluated here, so an empty sequence is rejected up front rather than
            // failing on the first lookup.
            if (topNavBarMaps == null || !topNavBarMaps.Any())
                throw new ArgumentException("topNavBarMaps cannot be null or empty");

            _TopNavBarMaps.AddRange(topNavBarMaps);
        }
        #endregion

        #region protected methods
        /// <summary>
        /// Returns the key so the caller can use the new entry as a parent id, for example in
        /// GetNewLeftNavChildSectionFactory.
        /// </summary>
        protected Guid AddMapItem(ILeftNavBarItemParameters value)
        {
            AddMapItem(value.UniqueId, value);
            return value.UniqueId;
        }

        protected LeftNavNavigationSectionFactory<TView> GetNewLeftNavChildSectionFactory(IEnumerable<Guid> navigationParentIds, int startingIndex = 0)
        {
            return new LeftNavNavigationSectionFactory<TView>(navigationParentIds, startingIndex);
        }

        protected LeftNavNavigationSectionFactory<TView> GetNewLeftNavChildSectionFactory(Guid navigationParentId, int startingIndex = 0)
        {
            return GetNewLeftNavChildSectionFactory(new List<Guid> { navigationParentId }, startingIndex);
        }

        protected LeftNavNavigationSectionFactory<TView> GetNewTopNavChildSectionFactory(TopNavButtonType topNavButton, int startingIndex = 0)
        {
            return GetNewTopNavChildSectionFactory(new List<TopNavButtonType> { topNavButton }, startingIndex);
        }

        protected LeftNavNavigationSectionFactory<TView> GetNewTopNavChildSectionFactory(IEnumerable<TopNavButtonType> topNavButtons, int startingIndex = 0)
        {
            // Each button must exist in some top-bar map. Otherwise GetTopNavBarMap returns null,
            // and GetButtonId throws on it.
            List<Guid> guids = topNavButtons.Select(q => GetTopNavBarMap(q).GetButtonId(q)).ToList();
            return new LeftNavNavigationSectionFactory<TView>(guids, startingIndex);
        }

        protected LeftNavNavigationSectionFactory<TView> GetNewTopNavChildSectionFactory(string topNavButtonName, int startingIndex = 0)
        {
            return GetNewTopNavChildSectionFactory(new List<string> { topNavButtonName }, startingIndex);
        }

        protected LeftNavNavigationSectionFactory<TView> GetNewTopNavChildSectionFactory(IEnumerable<string> topNavButtonNames, int startingIndex = 0)
        {
            // Each name must exist in some top-bar map, for the same reason as in the button-type
            // overload.
            List<Guid> guids = topNavButtonNames.Select(q => GetTopNavBarMap(q).GetButtonId(q)).ToList();
            return new LeftNavNavigationSectionFactory<TView>(guids, startingIndex);
        }

        protected TProcess GetProcess<TProcess>(TProcessType processType) where TProcess : class, IProcessCommands
        {
            return _ProcessMap.GetProcess<TProcess>(processType);
        }

        protected TProcess GetProcess<TProcess>() where TProcess : class, IProcessCommands
        {
            return _ProcessMap.GetProcess<TProcess>();
        }

        protected TViewModel GetViewModel<TViewModel>(TView view) where TViewModel : class
        {
            return _ViewModelMap.GetViewModel<TViewModel>(view);
        }

        protected TViewModel GetViewModel<TViewModel>() where TViewModel : class
        {
            return _ViewModelMap.GetViewModel<TViewModel>();
        }
        #endregion
        //*************************************************************************
        //private methods
        //*************************************************************************
        #region private methods
        private void AddMapItem(Guid key, ILeftNavBarItemParameters value)
        {
            // Registration happens before the entry is stored. Only one level of container
            // children is searched, so buttons nested deeper are not registered here.
            if (value is INavButtonParameters<TView> button1)
                NavigationMap<TView>.Instance.AddNavigationItem(button1);

            if (value is ILeftNavItemContainerParameters container && container.HasChildren)
            {
                foreach (ILeftNavBarItemParameters item in container.Children)
                {
                    if (item is INavButtonParameters<TView> button2)
                        NavigationMap<TView>.Instance.AddNavigationItem(button2);
                }
            }

            base.AddMapItem(key, value);
        }

        private void AddMethodViewNavigationButton<TMethodType>(LeftNavNavigationSectionFactory<TView> factory, Guid groupId, IMethodViewItem<TMethodType, TView> methodViewItem, string filter)
        {
            // The monitor is built from the view item's Extension with ShowOnIdMatch, the
            // "CurrentMethod" key and the given filter.
            var hideBehaviorMonitor = HideBehavior.IHideBehaviorMonitorFactory.CreateSingleValueMonitor(methodViewItem.Extension, HideBehavior.IdMatchBehavior.ShowOnIdMatch, "CurrentMethod", filter);
            // Every button added in one call shares groupId. IsDefault from the view item is
            // passed through unchanged.
            var param = factory.CreateNavigation(methodViewItem.ViewType, groupId, methodViewItem.NavButtonHeader, hideBehaviorMonitor, false, null, methodViewItem.IsDefault);
            AddMapItem(param);
        }

        private TopNavBarMapBase<TView> GetTopNavBarMap(TopNavButtonType topNavButtonType)
        {
            // The enum value's name is used as the key, so TopNavButtonType.X and the string "X"
            // resolve to the same map. If several maps hold the key, the first one in the list
            // wins.
            TopNavBarMapBase<TView> map = _TopNavBarMaps.FirstOrDefault(q => q.ContainsKey(topNavButtonType.ToString()));
            if (map == null)
                Debug.WriteLine($"{topNavButtonType.ToString()} cannot be found in any Top Nav Bar Map");

            return map;
        }

        private TopNavBarMapBase<TView> GetTopNavBarMap(string uniqueId)
        {
            TopNavBarMapBase<TView> map = _TopNavBarMaps.FirstOrDefault(q => q.ContainsKey(uniqueId.ToString()));
            if (map == null)
                Debug.WriteLine($"{uniqueId} cannot be found in any Top Nav Bar Map");

            return map;
        }
        #endregion
        //*************************************************************************
        //protected methods
        //*************************************************************************
        #region protected methods
        protected void MapMethodModule<TMethodType>(MethodViewModelBase<TMethodType, TView> methodViewModel, LeftNavNavigationSectionFactory<TView> factory, string filter)
        {
            // The load/save container is always added before the method buttons, so it is stored
            // first.
            AddMapItem(factory.CreateFileLoadSaveContainer(methodViewModel.LoadMethodCommand, methodViewModel.SaveMethodCommand, "Load Method", "Save Method"));
            // A fresh group id is shared by all method buttons from this call and by no other
            // entries.
            Guid id = GlobalGuidPool.Instance.GetNextUniqueGuid();
            // Buttons are added in ascending Index order, whatever order the view-item map holds
            // them in.
            foreach (IMethodViewItem<TMethodType, TView> value in methodViewModel.MethodViewItemMap.OrderBy(q => q.Index))
                AddMethodViewNavigationButton(factory, id, value, filter);
        }

        /// <summary>
        /// Unlike the other overload, this one also adds a navigation entry to navigatesTo under
        /// parentGroupId. It uses header both as that entry's text and as the filter for the method
        /// buttons.
        /// </summary>
        protected void MapMethodModule<TMethodType>(MethodViewModelBase<TMethodType, TView> methodViewModel, LeftNavNavigationSectionFactory<TView> factory, TView navigatesTo, string header, Guid parentGroupId)
        {
            AddMapItem(factory.CreateFileLoadSaveContainer(methodViewModel.LoadMethodCommand, methodViewModel.SaveMethodCommand, "Load Method", "Save Method"));
            AddMapItem(factory.CreateNavigation(navigatesTo, parentGroupId, header, false, null, true));
            Guid id = GlobalGuidPool.Instance.GetNextUniqueGuid();
            foreach (IMethodViewItem<TMethodType, TView> value in methodViewModel.MethodViewItemMap.OrderBy(q => q.Index))
                AddMethodViewNavigationButton(factory, id, value, header);
        }
        #endregion
        //*************************************************************************
        //Properties and Fields
        //*************************************************************************
        #region Fields
        private readonly ProcessMapBase<TProcessType> _ProcessMap;     
        /// <summary>
        /// Set once in the constructor and never null, because the constructor throws on null.
        /// </summary>
        private readonly ViewModelMapBase<TView> _ViewModelMap;
        #endregion
    }
}
