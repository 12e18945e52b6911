/*
 * Turns published values for one id name into a hidden or shown flag. The parameters supply the
 * ids, the match behavior and a subscriber factory; once an event aggregator is set, a subscriber
 * is created, its PropertyChanged is handled, and each new value is tested against the ids. The
 * flag raises IsHiddenChanged only when it flips, which is what an aggregate monitor listens to.
 */
using Belrador.MVVM.Models.Base;
using Prism.Events;
using System;
using System.ComponentModel;
using System.Linq;

namespace Belrador.Common.Modules.HideBehavior
{
    internal sealed class HideBehaviorMonitor<TValue> : EventAggregatorBindableBase, IHideBehaviorMonitor
    {
        private IHideBehaviorSubscriber<TValue> _HideSubscriber;
        private bool _IsHidden;
        private IHideBehaviorParameters<TValue> _Parameters;
        private bool _Disposed;

        /// <summary>
        /// Leaves the monitor without a subscriber; it follows no values until SetEventAggregator
        /// is called through the interface.
        /// </summary>
        internal HideBehaviorMonitor(IHideBehaviorParameters<TValue> parameters)
        {
            _Parameters = parameters;
            Name = parameters.IdName + "Monitor";
            // Before any value arrives, show-on-match starts hidden, since nothing has matched
            // yet, and hide-on-match stays at the default of shown.
            if (_Parameters.IdMatchBehavior == IdMatchBehavior.ShowOnIdMatch) IsHidden = true;
        }

        internal HideBehaviorMonitor(IEventAggregator eventAggregator, IHideBehaviorParameters<TValue> parameters) :
            this(parameters)
        {
            base.SetEventAggregator(eventAggregator);
            InitializeHideSubscriber();
        }


        #region - Events / Event Handlers -

        public event EventHandler<bool> IsHiddenChanged;

        #endregion

        #region - Properties -

        public bool IsHidden
        {
            get => _IsHidden;
            private set
            {
                if (SetProperty(ref _IsHidden, value)) RaiseIsHiddenChanged(value);
            }
        }

        public string Name { get; private set; }

        #endregion

        #region - Methods -

        #region - Public -

        /// <summary>
        /// Replaces the subscriber with one made for the new aggregator; factory-made monitors
        /// start receiving values only after this.
        /// </summary>
        void IHideBehaviorMonitor.SetEventAggregator(IEventAggregator eventAggregator)
        {
            base.SetEventAggregator(eventAggregator);
            InitializeHideSubscriber();
        }

        #endregion

        #region - Private -

        private void CheckHideIdBehavior(TValue value)
        {
            if (_Parameters.Ids.Contains(value)) IsHidden = true;
            else IsHidden = false;
        }

        private void CheckShowIdBehavior(TValue value)
        {
            if (_Parameters.Ids.Contains(value)) IsHidden = false;
            else IsHidden = true;
        }

        /// <summary>
        /// A monitor shared by several items has a subscriber for each, and each takes the value
        /// on its own background thread: the value is read from the subscriber that changed, as
        /// the last one made may not have taken it yet.
        /// </summary>
        private void HideSubscriber_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateIsHidden(((IHideBehaviorSubscriber<TValue>)sender).Value);
        }

        private void InitializeHideSubscriber()
        {
            _HideSubscriber = _Parameters.CreateSubscriber(this.EventAggregator);
            SubscribeToHideSubscriberPropertyChanged();
        }
     
        private void RaiseIsHiddenChanged(bool value)
        {
            this.IsHiddenChanged?.Invoke(this, value);
        }

        private void SubscribeToHideSubscriberPropertyChanged()
        {
            if (_HideSubscriber != null)
                _HideSubscriber.PropertyChanged += HideSubscriber_PropertyChanged;
        }

        private void UnsubscribeFromHideSubscriberPropertyChanged()
        {
            if (_HideSubscriber != null)
                _HideSubscriber.PropertyChanged -= HideSubscriber_PropertyChanged;   
        }

        /// <summary>
        /// Example: ids {1, 2}; under hide-on-match value 2 hides and 3 shows, under show-on-match
        /// value 2 shows and 3 hides. Ids are tested with Contains, so default equality for TValue
        /// decides a match.
        /// </summary>
        private void UpdateIsHidden(TValue value)
        {
            if (_Parameters.IdMatchBehavior == IdMatchBehavior.ShowOnIdMatch) CheckShowIdBehavior(value);
            else CheckHideIdBehavior(value);
        }

        #endregion

        #endregion

        #region - IDisposable Members -

        ~HideBehaviorMonitor()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Parameters and aggregator are dropped even on the finalizer path; the subscriber is
        /// unhooked and disposed only on an explicit Dispose.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_Disposed) return;

            if (disposing)
            {
                UnsubscribeFromHideSubscriberPropertyChanged();
                if (_HideSubscriber != null)
                    _HideSubscriber.Dispose();
            }

            base.SetEventAggregator(null);
            _Parameters = null;

            _Disposed = true;
        }
        #endregion
    }
}
