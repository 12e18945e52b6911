/*
 * Subscribes to a chosen Prism event type and hands each argument to the abstract
 * OnChangeCallBack. By default it subscribes during construction and is delivered on a background
 * thread.
 */
using System;
using Prism.Events;

namespace Belrador.MVVM.Models.Base
{
    public abstract class SubBindableBase<TEvent, TEventArgs> : EventAggregatorBindableBase, IDisposable
        where TEvent : PubSubEvent<TEventArgs>, new()
        where TEventArgs : EventArgs, new()
    {
        #region Constructors
        public SubBindableBase(IEventAggregator eventAggregator, bool autoSubscribe = true)
            : this(eventAggregator, ThreadOption.BackgroundThread, autoSubscribe)
        {
        }
        public SubBindableBase(IEventAggregator eventAggregator, ThreadOption threadOption, bool autoSubscribe = true)
            : base(eventAggregator)
        {
            // Passing false defers subscribing, so a derived class can call
            // SubscribeToEventAggregator after its own constructor has set its state.
            if (autoSubscribe)
                SubscribeToEventAggregator(threadOption);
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
        protected abstract void OnChangeCallBack(TEventArgs e);
        protected virtual void SubscribeToEventAggregator(ThreadOption threadOption = ThreadOption.BackgroundThread)
        {
            if (EventAggregator != null)
                SubscriptionToken = EventAggregator.GetEvent<TEvent>().Subscribe(OnChangeCallBack, threadOption);
        }
        protected virtual void UnsubscribeFromEventAggregator()
        {
            // With no aggregator or no token, for example when autoSubscribe was false and no
            // subscribe call was made, nothing is removed.
            if (EventAggregator != null && SubscriptionToken != null)
                EventAggregator.GetEvent<TEvent>().Unsubscribe(SubscriptionToken);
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
