/*
 * Listens for DefaultMethodChangedEvent from construction onward. It re-raises, as a plain .NET
 * event carrying the method extension, only the events whose filter equals its own.
 * MethodViewModelBase uses it to switch its current method on request from elsewhere.
 */
namespace Belrador.Common.Modules.Method.Models
{
    using Belrador.Common.Modules.Method.Events;
    using Belrador.MVVM.Models.Base;
    using Prism.Events;
    using System;

    public sealed class DefaultMethodChangedSubscriber : EventAggregatorBindableBase
    {
        #region Fields

        private readonly string _Filter;

        #endregion Fields

        #region Constructors

        public DefaultMethodChangedSubscriber(IEventAggregator eventAggregator, string filter) : base(eventAggregator)
        {
            _Filter = filter;
            SubscribeToDefaultMethodChanged();
        }

        #endregion Constructors

        #region Events

        public event EventHandler<string> DefaultMethodChanged;

        #endregion Events

        #region Methods

        private void OnDefaultMethodChangedCallBack(DefaultMethodChangedEventArgs e)
        {
            // Uses an ordinal, case-sensitive string comparison; a null filter matches only a null
            // filter.
            if (e.Filter == _Filter) RaiseDefaultMethodChanged(e.Value);
        }

        private void RaiseDefaultMethodChanged(string methodExtension)
        {
            DefaultMethodChanged?.Invoke(this, methodExtension);
        }

        private void SubscribeToDefaultMethodChanged()
        {
            // Subscribes with Prism's default options, so the callback runs on the publisher's
            // thread. With no aggregator, nothing is subscribed.
            EventAggregator?.GetEvent<DefaultMethodChangedEvent>().
                Subscribe(OnDefaultMethodChangedCallBack);
        }
        #endregion Methods
    }
}
