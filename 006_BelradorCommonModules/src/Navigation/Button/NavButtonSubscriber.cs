/*
 * Mirrors another button's selection state. It subscribes to NavButtonIsSelectedEvent in its
 * constructor, keeps only events whose Filter equals its UniqueId, and copies the value into
 * IsSelected. It can therefore sit in a button group and deselect siblings like a real button.
 * Dispose clears the base's aggregator rather than unsubscribing, and both disposal paths do the
 * same work.
 */
namespace Belrador.Common.Modules.Navigation.Button
{
    using System;
    using Belrador.MVVM.Models.Base;
    using Prism.Events;

    internal sealed class NavButtonSubscriber
        : EventAggregatorBindableBase
        , INavButton
    {
        private bool _IsSelected;

        private bool _IsVisible;

        private bool _Disposed;

        internal NavButtonSubscriber(
            IEventAggregator eventAggregator,
            Guid uniqueId)
            : base(eventAggregator)
        {
            UniqueId = uniqueId;

            SubscribeToNavButtonIsSelected();
        }

        public bool IsSelected
        {
            get => _IsSelected;
            private set => SetProperty(
                                       ref _IsSelected,
                                       value);
        }

        public bool IsVisible
        {
            get => _IsVisible;
            private set => SetProperty(
                                       ref _IsVisible,
                                       value);
        }

        public Guid UniqueId
        {
            get;
        }

        private void OnNavButtonSelectedCallBack(NavButtonIsSelectedEventArgs e)
        {
            // Events for other ids are dropped, so one shared event serves every button.
            if (e.Filter != UniqueId)
            {
                return;
            }

            // SetProperty raises nothing for an equal value. A changed value notifies group
            // members such as NavButtonBase, which deselect themselves when this becomes true.
            IsSelected = e.Value;
        }

        private void SubscribeToNavButtonIsSelected()
        {
            base.EventAggregator?.GetEvent<NavButtonIsSelectedEvent>()
                 .Subscribe(
                            OnNavButtonSelectedCallBack);
        }

        ~NavButtonSubscriber()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposing flag is not consulted, so the finalizer and Dispose take the same path.
        /// _Disposed stops a second run.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_Disposed)
            {
                return;
            }

            base.SetEventAggregator(null);

            _Disposed = true;
        }
    }
}
