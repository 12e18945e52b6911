/*
 * Base for navigation bar items. It exposes the values held in an INavBarItemParameters object and
 * keeps an IsVisible flag that an optional hide behavior monitor can override. When the parameters
 * carry a monitor, the constructor gives it the event aggregator, subscribes to its
 * IsHiddenChanged event and applies its current state, and each later event repeats that check.
 * Derived classes change visibility through SetIsVisible and react in OnIsVisibleChanged. Dispose
 * detaches from the monitor, disposes it and drops the parameters.
 */
using System;
using System.ComponentModel;
using Belrador.Common.Modules.HideBehavior;
using Belrador.Common.Modules.Navigation.Enums;
using Belrador.MVVM.Models.Base;
using Prism.Events;

namespace Belrador.Common.Modules.Navigation.Item.Base
{
    public abstract class NavBarItemBase : EventAggregatorBindableBase, INavBarItem
    {
        #region Member Variables

        #region protected

        protected INavBarItemParameters _Parameters;

        protected INavBarItemParameters Parameters => _Parameters;

        #endregion protected

        #region non-readonly

        /// <summary>
        /// Starts false, and only a hide behavior check sets it during construction, so an item
        /// with no hide behavior stays invisible until a derived class calls SetIsVisible(true).
        /// </summary>
        private bool _IsVisible;
        private bool _Disposed;

        #endregion non-readonly

        #endregion Member Variables

        #region Properties

        #region Public

        public bool HasHideBehavior
        {
            get
            {
                return _Parameters.HasHideBehavior;
            }
        }

        public string HeaderLine1
        {
            get
            {
                return _Parameters.HeaderLine1;
            }
        }

        public string HeaderLine2
        {
            get
            {
                return _Parameters.HeaderLine2;
            }
        }

        public IHideBehaviorMonitor HideBehaviorMonitor
        {
            get
            {
                return _Parameters.HideBehaviorMonitor;
            }
        }

        public int Index
        {
            get
            {
                return _Parameters.Index;
            }
        }

        public bool IsMultiLineHeader
        {
            get
            {
                return _Parameters.IsMultiLineHeader;
            }
        }

        public bool IsVisible
        {
            get
            {
                return _IsVisible;
            }
        }

        public NavBarType NavBar
        {
            get
            {
                return _Parameters.NavBar;
            }
        }

        public System.Guid UniqueId
        {
            get
            {
                return _Parameters.UniqueId;
            }
        }

        #endregion Public

        #region Protected

        protected abstract void OnIsVisibleChanged();

        #endregion Protected

        #endregion Properties

        #region Constructors

        public NavBarItemBase(IEventAggregator eventAggregator, INavBarItemParameters parameters) : base(eventAggregator)
        {
            // Must be assigned before subscribing, because every check in
            // SubscribeToIsHiddenChanged reads through _Parameters.
            _Parameters = parameters;
            SubscribeToIsHiddenChanged();
        }

        #endregion Constructors

        #region Methods

        #region Public

        /// <summary>
        /// Only re-raises the IsVisible notification so bindings read it again; the stored value is
        /// not recomputed.
        /// </summary>
        public virtual void Refresh()
        {
            RaisePropertyChanged(nameof(IsVisible));
        }

        #endregion Public

        #region Protected

        /// <summary>
        /// A hidden monitor overrides the requested value: with IsHidden true, SetIsVisible(true)
        /// stores false. OnIsVisibleChanged runs only when SetProperty reports that the stored
        /// value changed.
        /// </summary>
        protected virtual void SetIsVisible(bool value)
        {
            bool newValue = value;
            if(HasHideBehavior && HideBehaviorMonitor.IsHidden)
                newValue = false;
            if(SetProperty(ref _IsVisible, newValue, nameof(IsVisible)))
                OnIsVisibleChanged();
        }

        #endregion Protected

        #region Private

        /// <summary>
        /// Items without hide behavior are pushed toward visible here, and items with it follow the
        /// monitor's IsHidden flag.
        /// </summary>
        private void EnforceHideBehavior()
        {
            if(!HasHideBehavior)
            {
                ShowButtonDueToHideBehavior();
                return;
            }

            if(HideBehaviorMonitor.IsHidden)
                HideButtonDueToHideBehavior();
            else
                ShowButtonDueToHideBehavior();
        }

        private void HideBehaviorMonitor_IsHiddenChanged(object sender, bool e)
        {
            EnforceHideBehavior();
        }

        private void HideBehaviorMonitor_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            EnforceHideBehavior();
        }

        private void HideButtonDueToHideBehavior()
        {
            // Returns early when already hidden, so SetIsVisible runs only for a real show-to-hide
            // transition.
            if(!IsVisible)
                return;
            SetIsVisible(false);
        }

        private void ShowButtonDueToHideBehavior()
        {
            if(IsVisible)
                return;
            SetIsVisible(true);
        }

        /// <summary>
        /// Order matters: the monitor gets the event aggregator before the handler is attached, and
        /// EnforceHideBehavior then syncs IsVisible with the monitor's state at construction
        /// instead of waiting for the first event.
        /// </summary>
        private void SubscribeToIsHiddenChanged()
        {
            if(!HasHideBehavior)
                return;
            if(HideBehaviorMonitor == null)
                return;
            HideBehaviorMonitor.SetEventAggregator(EventAggregator);
            HideBehaviorMonitor.IsHiddenChanged += HideBehaviorMonitor_IsHiddenChanged;
            EnforceHideBehavior();
        }

        private void UnsubscribeFromIsHiddenChanged()
        {
            if(!HasHideBehavior)
                return;
            if(HideBehaviorMonitor != null)
                HideBehaviorMonitor.IsHiddenChanged -= HideBehaviorMonitor_IsHiddenChanged;
        }

        #endregion Private

        #endregion Methods

        #region IDisposable

        /// <summary>
        /// Runs only if Dispose was never called, because Dispose suppresses finalization; it skips
        /// the managed cleanup branch.
        /// </summary>
        ~NavBarItemBase()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The _Disposed flag makes repeated calls return at once. Unsubscribing and disposing the
        /// monitor happen only on an explicit Dispose, not from the finalizer. Both must come
        /// before _Parameters is cleared, because HasHideBehavior and HideBehaviorMonitor read
        /// through it.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if(_Disposed)
                return;

            if(disposing)
            {
                UnsubscribeFromIsHiddenChanged();
                HideBehaviorMonitor?.Dispose();
            }

            SetEventAggregator(null);

            // After this point, every property that forwards to _Parameters has nothing to read,
            // so the item must not be used once it is disposed.
            _Parameters = null;

            _Disposed = true;
        }

        #endregion IDisposable
    }
}
