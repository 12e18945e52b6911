/*
 * Subscribes to the shared PropertyChangedEvent while constructing and routes each published
 * argument to the abstract OnChangeCallBack. Explicit Dispose unsubscribes once; the finalizer
 * only marks the object disposed.
 */
using System;
using Belrador.MVVM.Events;
using Prism.Events;

namespace Belrador.MVVM.Models.Base
{
    public abstract class SubBindableBase : EventAggregatorBindableBase, IDisposable
    {
        #region Constructors
        /// <summary>
        /// Public constructor.
        /// </summary>
        /// <param name="eventAggregator">The <see cref="IEventAggregator"/> to set to the underlying EventAggregator property.</param>
        public SubBindableBase(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
            // Calling a virtual method here means a derived override runs before the derived
            // constructor body, while that class's own fields are still unset.
            SubscribeToEventAggregator();
        }
        ~SubBindableBase()
        {
            Dispose(false);
        }
        #endregion

        #region Protected Properties
        protected SubscriptionToken SubscriptionToken { get; private set; }
        #endregion

        #region Protected Methods
        protected abstract void OnChangeCallBack(PropertyChangedEventArgs e);
        protected virtual void SubscribeToEventAggregator()
        {
            if (EventAggregator != null)
                SubscriptionToken = EventAggregator.GetEvent<PropertyChangedEvent>().Subscribe(OnChangeCallBack);
        }
        protected virtual void UnsubscribeFromEventAggregator()
        {
            // Removal matches the OnChangeCallBack delegate rather than the stored token.
            if (EventAggregator != null)
                EventAggregator.GetEvent<PropertyChangedEvent>().Unsubscribe(OnChangeCallBack);
        }
        #endregion

        #region IDisposable Members
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            if (_Disposed)
                return;
            if (disposing)
            {
                // Only explicit Dispose unsubscribes; the finalizer path skips it, and the
                // _Disposed check makes repeat calls do nothing.
                UnsubscribeFromEventAggregator();
            }

            _Disposed = true;
        }
        private bool _Disposed;
        #endregion
    }
}
