using System;
using System.Collections.Generic;
using System.Linq;

using Prism.Events;
using Prism.Mvvm;

using Belrador.Common.Modules.Navigation.Button;
using Belrador.Common.Modules.Navigation.Maps;
using Belrador.Common.Modules.Navigation.TabControl.Enums;

namespace Belrador.Common.Modules.Navigation.TabControl.Item
{
    /// <summary> 
    /// The base navigation item that sits in the left navigation bar. Implements IDisposable. 
    /// When view navigation is created it contains a reference to a IEventAggregator. 
    /// </summary>
    public sealed class TabItem<TView> : BindableBase, ITabItem, ITabItemParameters<TView>
    {
        /// <summary> 
        /// TabItem parameters 
        /// </summary>
        private ITabItemParameters<TView> _Parameters;

        /// <summary> 
        /// Stores the disposed state of this instance. 
        /// </summary>
        private bool _Disposed;

        /// <summary> 
        /// The navigation buttons associated with this navigation item. 
        /// </summary>
        private readonly List<INavButton> _NavButtons = new List<INavButton>();

        /// <summary> 
        /// Initializes a new instance of the ViewNavigationItem class. 
        /// </summary>
        public TabItem(IEventAggregator eventAggregator, ITabItemParameters<TView> parameters, object viewModel)
        {
            _Parameters = parameters;
            ViewModel = viewModel;

            CreateNavigation(eventAggregator);
        }

        /// <summary> 
        /// When destruct gets called by GC then call Dispose(false). 
        /// </summary>
        ~TabItem()
        {
            Dispose(false);
        }

        /// <summary> 
        /// Returns the state if this instance has been selected. To Be Deprecated 
        /// </summary>
        public bool IsSelected => _NavButtons.Any(q => q.IsSelected);

        /// <summary> 
        /// The name of the data template to look up in the resources. 
        /// </summary>
        public string TemplateName => _Parameters.TemplateName;

        /// <summary> 
        /// The UserControl view attributed with an view type. 
        /// </summary>
        public TView View => _Parameters.View;

        /// <summary> 
        /// The object binded as the data context for the view. 
        /// </summary>
        public object ViewModel { get; private set; }

        /// <summary> 
        /// The view type of the navigation item contained in this instance. 
        /// </summary>
        public ViewType ViewType => _Parameters.ViewType;

        /// <summary> 
        /// Sender of PropertyChanged, NotifyPropertyChanged for the NavButton's property IsSelected. 
        /// </summary>
        private void _Navigation_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // NavButton.OnIsSelectedChange is telling NavItem.IsSelected to update bindings on a particular NavButton on changes. 
            if (e.PropertyName == "IsSelected")
            {
                // Re-raises the button's IsSelected change so bindings to this item's IsSelected
                // update.
                RaisePropertyChanged(e.PropertyName);
            }
        }

        /// <summary> 
        /// Retrieves an ordered lists of ViewType's and uses them to create a ViewNavigation in each NavButton. 
        /// </summary>
        private void CreateNavigation(IEventAggregator eventAggregator)
        {
            // The navigation map must hold an entry for this view; each listed Guid becomes one
            // button, in list order.
            List<Guid> onOffButtonGuids = NavigationMap<TView>.Instance[View];

            foreach (var guid in onOffButtonGuids)
            {
                var navButton = INavButtonFactory.Create(eventAggregator, guid);
                _NavButtons.Add(navButton);
                SubscribeToNavigation_PropertyChanged(navButton);
            }
        }

        /// <summary> 
        /// Subscribes to the navigation property changed event. 
        /// </summary>
        private void SubscribeToNavigation_PropertyChanged(INavButton button)
        {
            if (button != null)
                button.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_Navigation_PropertyChanged);
        }

        /// <summary> 
        /// Unsubscribes to the navigation property changed event. 
        /// </summary>
        private void UnsubscribeFromNavigation_PropertyChanged(INavButton button)
        {
            if (button != null)
            {
                button.PropertyChanged -= _Navigation_PropertyChanged;
            }
        }

        #region IDisposable Members 

        /// <summary> 
        /// The interface that contains the dispose method. 
        /// </summary>
        public void Dispose()
        {
            // ONLY caller of Dispose(true). 
            Dispose(true);

            // Because we are disposing this class, we don't want the GC to call the destructor.  

            GC.SuppressFinalize(this);
        }

        /// <summary> 
        /// Disposes of all the resources this instance owns. 
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_Disposed)
            {
                return;
            }

            if (disposing)
            {
                // The view model is owned by this item and disposed with it when it is disposable.
                if (ViewModel is IDisposable disposableViewModel)
                {
                    disposableViewModel.Dispose();
                }

                // Buttons are unsubscribed and the list cleared before any button is disposed, so
                // a button raising IsSelected while disposing no longer reaches this item.
                var items = new List<INavButton>();
                foreach (var item in _NavButtons)
                {
                    UnsubscribeFromNavigation_PropertyChanged(item);
                    items.Add(item);
                }
                _NavButtons.Clear();
                items.ForEach(q =>
                {
                    if (q == null)
                    {
                        return;
                    }

                    q.Dispose();
                });
            }

            // Runs on the finalizer path too, where managed objects are left alone and only the
            // reference is dropped.
            _Parameters = null;
            _Disposed = true;
        }
        #endregion

    }
}
