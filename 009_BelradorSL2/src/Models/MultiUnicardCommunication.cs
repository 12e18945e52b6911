/*
 * Combines the communication state of several unicards into one. Add subscribes to each card's
 * CommunicationChanged. Any card change re-raises this object's own CommunicationChanged with the
 * combined state and then publishes a MultiUnicardCommunicationEvent that lists every card's state
 * and board number. The combined state is true only when at least one card is held and all report
 * communicating. Refresh republishes without a change, and Dispose unsubscribes from every card.
 */
using Belrador.Common.Communication;
using Belrador.MVVM.Events;
using Belrador.MVVM.Models;
using Belrador.MVVM.Models.Base;
using Belrador.SL2.Interfaces;
using Belrador.SLX.Events;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrador.SL2.Models
{
    internal class MultiUnicardCommunication : EventAggregatorBase, ICommunication, INotifyCommunicationChanged, IRefreshable, IDisposable
    {
        bool _Disposed;

        /// <summary>
        /// Owned list of subscribed cards; set to null once disposed.
        /// </summary>
        List<IUnicardCommunicationEvents> _Unicards = new List<IUnicardCommunicationEvents>();

        public MultiUnicardCommunication( IEventAggregator eventAggregator )
            : base(eventAggregator)
        {
        }

        public bool IsCommunicating => GetIsCommunicating();

        public void Add( IUnicardCommunicationEvents unicard )
        {
            // A null card is rejected. A card added twice is subscribed and listed twice.
            if( unicard == null )
                throw new ArgumentNullException();
            _Unicards.Add( unicard );
            unicard.CommunicationChanged += Unicard_CommunicationChanged;
        }

        /// <summary>
        /// The handler's arguments are ignored; the state is recomputed from all cards.
        /// </summary>
        void Unicard_CommunicationChanged( bool isCommunicating, DateTimeOffset timeStamp )
        {
            UpdateCommunication();
        }

        /// <summary>
        /// Local subscribers hear first, then the aggregator.
        /// </summary>
        void UpdateCommunication()
        {
            RaiseCommunicationChanged();
            PublishCommunication();
        }

        bool GetIsCommunicating()
        {
            // With no cards the combined state is false rather than the vacuous true of All.
            if( !_Unicards.Any() )
                return false;
            return _Unicards.All( q => q.IsCommunicating );
        }

        void PublishCommunication()
        {
            // Without an aggregator, or with no cards, nothing is published.
            if( EventAggregator == null )
                return;

            if( !_Unicards.Any() )
                return;

            var list = new List<UnicardCommunicationEventArgs>();
            foreach( var by in _Unicards )
                list.Add( new UnicardCommunicationEventArgs( by.IsCommunicating, by.BoardNumber, "UnicardCommunication", "UnicardCommunication" ) );
            EventAggregator.GetEvent<MultiUnicardCommunicationEvent>().Publish( new MultiUnicardCommunicationEventArgs( IsCommunicating, list ) );
        }

        void UnsubscribeFromCommunicationChangedEvent()
        {
            if( !_Unicards.Any() )
                return;

            foreach( var x in _Unicards )
                x.CommunicationChanged -= Unicard_CommunicationChanged;
        }

        public void Refresh()
        {
            PublishCommunication();
        }

        /// <summary>
        /// The explicit interface event forwards subscriptions to the internal event, so both reach
        /// the same handlers.
        /// </summary>
        event Action<bool, DateTimeOffset> INotifyCommunicationChanged.CommunicationChanged
        {
            add
            {
                CommunicationChanged += value;
            }
            remove
            {
                CommunicationChanged -= value;
            }
        }

        internal event Action<bool, DateTimeOffset> CommunicationChanged;

        void RaiseCommunicationChanged()
        {
            // The timestamp is taken here in UTC, not from the card that changed.
            CommunicationChanged?.Invoke( IsCommunicating, DateTimeOffset.UtcNow );
        }

        #region IDisposable Members

        ~MultiUnicardCommunication()
        {
            Dispose( false );
        }

        public void Dispose()
        {
            Dispose( true );
            GC.SuppressFinalize( this );
        }

        /// <summary>
        /// The guard makes repeated Dispose calls harmless.
        /// </summary>
        protected virtual void Dispose( bool disposing )
        {
            if( _Disposed )
                return;

            // Unsubscribing happens only on explicit Dispose; the finalizer path just drops the
            // list.
            if( disposing )
            {
                UnsubscribeFromCommunicationChangedEvent();
                _Unicards.Clear();
            }

            _Unicards = null;
            _Disposed = true;
        }

        #endregion
    }
}
