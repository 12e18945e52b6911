using System;
using System.Collections.Generic;
using System.Linq;
using Belrador.Common.Communication;
using Belrador.MVVM.ViewModels.Base;

namespace Belrador.Common.Modules.ApplicationStatus.ViewModels
{
    // -- aggregated views are used by top level views to listen and aggregate responses from status events
    /// <summary>
    /// Provide an aggregation of <see cref="ICommunicationListener"/>'s
    /// </summary>
    public sealed class AggregatedIsCommunicatingViewModel : BelradorViewModelBase, ICommunicationListener, IDisposable
    {
        #region Fields

        private readonly List<ICommunicationListener> _Listeners;
        private bool _Disposed;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Create an instance of the <see cref="AggregatedIsCommunicatingViewModel"/> without listeners
        /// </summary>
        public AggregatedIsCommunicatingViewModel()
        {
            _Listeners = new List<ICommunicationListener>();
        }

        /// <summary>
        /// Create an instance of the <see cref="AggregatedIsCommunicatingViewModel"/> with the <paramref name="listeners"/> collection
        /// </summary>

        public AggregatedIsCommunicatingViewModel(IEnumerable<ICommunicationListener> listeners)
        {
            // In design mode the listeners are neither copied nor subscribed, and _Listeners stays
            // null.
            if (IsDesignTime) return;

            // Copied, so later changes to the caller's collection do not change which listeners
            // are subscribed or unsubscribed. A null argument throws here.
            _Listeners = new List<ICommunicationListener>(listeners);

            SubscribeToEvents();
        }        

        #endregion Constructors

        #region Events

        /// <summary>
        /// Event fired when communications state changes for any communication <see cref="ICommunicationListener"/>
        /// </summary>
        public event Action<bool, DateTimeOffset> CommunicationChanged;

        #endregion Events

        #region Properties               
        
        /// <summary>
        /// True only when every communication listener reports that it is communicating.
        /// </summary>
        public bool IsCommunicating => _Listeners.All(x => x.IsCommunicating);

        #endregion Properties

        #region Methods        

        private void SubscribeToEvents()
        {
            foreach (ICommunicationListener item in _Listeners)
                item.CommunicationChanged += CommunicationListener_CommunicationChanged;
        }

        private void UnsubscribeFromEvents()
        {
            foreach (ICommunicationListener item in _Listeners)
                item.CommunicationChanged -= CommunicationListener_CommunicationChanged;
        }

        /// <summary>
        /// The single listener's value is ignored and the aggregate is recomputed. For example,
        /// with two listeners, one dropping raises false with that listener's timestamp.
        /// </summary>
        private void CommunicationListener_CommunicationChanged(bool value, DateTimeOffset timestamp)
        {
            CommunicationChanged?.Invoke(IsCommunicating, timestamp);
        }
        #endregion Methods

        #region IDisposable Support

        ~AggregatedIsCommunicatingViewModel()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Unsubscribing happens only on an explicit Dispose, and a second call does nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    UnsubscribeFromEvents();
                }

                _Disposed = true;
            }
        }
        #endregion IDisposable Support
    }
}
