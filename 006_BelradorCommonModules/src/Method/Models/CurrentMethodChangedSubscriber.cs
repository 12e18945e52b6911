/*
 * Listens for CurrentMethodChangedEvent from construction onward. It re-raises, as a plain .NET
 * event carrying the method extension, only the events whose filter equals its own. This lets view
 * items follow one filter's current method and ignore events published under other filters.
 */
namespace Belrador.Common.Modules.Method.Models
{
    using Belrador.Common.Modules.Method.Events;
    using Belrador.MVVM.Models.Base;
    using Prism.Events;
    using System;

    public sealed class CurrentMethodChangedSubscriber : EventAggregatorBindableBase
    {
        #region Fields

        private readonly string _Filter;

        #endregion Fields

        #region Constructors

        public CurrentMethodChangedSubscriber(IEventAggregator eventAggregator, string filter) : base(eventAggregator)
        {
            _Filter = filter;
            SubscribeToCurrentMethodChanged();
        }

        #endregion Constructors

        #region Events

        public event EventHandler<string> CurrentMethodChanged;

        #endregion Events

        #region Methods

        private void OnCurrentMethodChangedCallBack(CurrentMethodChangedEventArgs e)
        {
            // Uses an ordinal, case-sensitive string comparison; a null filter matches only a null
            // filter.
            if (e.Filter == _Filter) RaiseCurrentMethodChanged(e.Value);
        }

        private void RaiseCurrentMethodChanged(string methodExtension)
        {
            CurrentMethodChanged?.Invoke(this, methodExtension);
        }

        private void SubscribeToCurrentMethodChanged()
        {
            // Subscribes with Prism's default options, so the callback runs on the publisher's
            // thread. With no aggregator, nothing is subscribed.
            EventAggregator?.GetEvent<CurrentMethodChangedEvent>().
                Subscribe(OnCurrentMethodChangedCallBack);
        }
        #endregion Methods
    }
}
