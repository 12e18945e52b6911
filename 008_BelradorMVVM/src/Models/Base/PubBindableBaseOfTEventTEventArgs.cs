/*
 * Publishes caller-built arguments on a chosen Prism event type. TEvent needs a parameterless
 * constructor because GetEvent<TEvent> creates it on first request, and RaiseEvent does nothing
 * while the aggregator is null.
 */
using System;
using Prism.Events;

namespace Belrador.MVVM.Models.Base
{
    [System.Diagnostics.DebuggerStepThrough]
    public abstract class PubBindableBase<TEvent, TEventArgs> : EventAggregatorBindableBase
        where TEvent : PubSubEvent<TEventArgs>, new()
        where TEventArgs : EventArgs, new()
    {
        #region Constructors
        public PubBindableBase(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {

        }
        #endregion

        #region Protected Methods
        protected void RaiseEvent(TEventArgs args)
        {
            if (EventAggregator != null)
                EventAggregator.GetEvent<TEvent>().Publish(args);
        }
        #endregion
    }
}
