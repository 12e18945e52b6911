/*
 * Combines the data events of several unicards into one. It watches each added card's
 * DataProcessed and sets a flag for that card's board when the card reports. Once every board has
 * reported, it raises the combined events, publishes the aggregate states through the event
 * aggregator and clears the flags for the next round. The combined DataReceived is raised only
 * when all cards have received data. Publishing stays off until EnableDataEventBroadcasts is
 * called; the plain .NET events are not gated. Dispose unhooks from the cards and drops the list,
 * after which both Is properties report false.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Prism.Events;
using Belrador.SLX.Events.Handlers;
using Belrador.SLX.Events;
using Belrador.SL2.Interfaces;
using Belrador.MVVM.Models.Base;

namespace Belrador.SL2.Models
{
    internal class MultiUnicardDataEvents : EventAggregatorBase, INotifyDataProcessed, INotifyDataReceived, IDataProcessed, IDataReceived, IDisposable
    {
        #region Fields

        /// <summary>
        /// Starts false, so PublishDataProcessed, PublishDataReceived and Refresh do nothing until
        /// EnableDataEventBroadcasts is called.
        /// </summary>
        private Boolean _EnableBroadcasts;
        private Boolean _Disposed;
        private List<IUnicardDataEvents> _Unicards = new List<IUnicardDataEvents>();
        /// <summary>
        /// Holds one entry per added board; an entry is true once that board has raised
        /// DataProcessed in the current round.
        /// </summary>
        private Dictionary<Byte, Boolean> _UnicardsProcessedByBoardNumber = new Dictionary<Byte, Boolean>(); 
        #endregion

        #region Constructor
        public MultiUnicardDataEvents(IEventAggregator eventAggregator) :base(eventAggregator)
        {         
        }
        #endregion        

        #region Add
        /// <summary>
        /// Board numbers must be unique: a repeated one makes Dictionary.Add throw
        /// ArgumentException. A card added mid-round starts unreported, so it holds back the next
        /// combined update until it reports.
        /// </summary>
        public void Add(IUnicardDataEvents unicard)
        {
            if (unicard == null) throw new ArgumentNullException();

            _Unicards.Add(unicard);

            _UnicardsProcessedByBoardNumber.Add(unicard.BoardNumber, false);

            unicard.DataProcessed += Unicard_DataProcessed;
        }
        #endregion

        #region Private Methods

        #region ResetUnicardsProcessed
        private void ResetUnicardsProcessed()
        {
            if (_Unicards == null) return;

            foreach (var card in _Unicards)
            {
                if (_UnicardsProcessedByBoardNumber.ContainsKey(card.BoardNumber))
                    _UnicardsProcessedByBoardNumber[card.BoardNumber] = false;
            }
        }
        #endregion

        #region Unicard_DataProcessed
        /// <summary>
        /// Senders that are not IUnicardDataEvents are ignored. Example with boards 1 and 2: board
        /// 1 reports twice and its flag simply stays true; board 2 then reports, all flags are
        /// true, one update runs and both flags go back to false.
        /// </summary>
        private void Unicard_DataProcessed(Object sender, DateTime timeStamp)
        {
            IUnicardDataEvents ucard = sender as IUnicardDataEvents;

            if (ucard == null) return;

            var update = false;
            
            _UnicardsProcessedByBoardNumber[ucard.BoardNumber] = true;
            if (_UnicardsProcessedByBoardNumber.Values.All(q => q)) update = true;

            if (update) UpdateDataEvents();
        }
        #endregion

        #region UpdateDataEvents
        /// <summary>
        /// DataReceived is raised only if every card currently reports IsDataReceived, while
        /// DataProcessed is raised on every completed round. The flags are cleared only after all
        /// notifications and publishes, which ends the round.
        /// </summary>
        private void UpdateDataEvents()
        {
            if (IsDataReceived) RaiseDataReceived();
            PublishDataReceived();
            
            RaiseDataProcessed();
            PublishDataProcessed();

            ResetUnicardsProcessed();
        }
        #endregion

        #region UnsubscribeFromDataEvents
        private void UnsubscribeFromDataEvents()
        {
            if (_Unicards == null) return;
            
            foreach (var ucard in _Unicards)  ucard.DataProcessed -= Unicard_DataProcessed;
        }
        #endregion

        #region INotifyDataProcessed
        /// <summary>
        /// Subscriptions made through the interface go to the same internal event, so interface
        /// subscribers and internal subscribers are invoked together.
        /// </summary>
        event DataProcessedEventHandler INotifyDataProcessed.DataProcessed
        {
            add { DataProcessed += value; }
            remove { DataProcessed -= value; }
        }
        #endregion

        #region INotifyDataReceived
        event DataReceivedEventHandler INotifyDataReceived.DataReceived
        {
            add { DataReceived += value; }
            remove { DataReceived -= value; }
        }
        #endregion        
        #endregion

        #region Public Expressions

        /// <summary>
        /// All over an empty card list is true, so with no cards both properties are true; after
        /// Dispose the list is null and both are false.
        /// </summary>
        public Boolean IsDataProcessed => GetIsDataProcessed();

        public Boolean IsDataReceived => GetIsDataReceived();
        #endregion  
      
        #region Internal Methods

        internal void EnableDataEventBroadcasts()
        {
            _EnableBroadcasts = true;
        }

        internal void DisableDataEventBroadcasts()
        {
            _EnableBroadcasts = false;
        }    

        #endregion

        #region Refresh

        /// <summary>
        /// Republishes the current per-card and combined states without raising events or clearing
        /// flags; broadcasts must still be enabled.
        /// </summary>
        public void Refresh()
        {
           PublishDataProcessed();

           PublishDataReceived();
        }
        #endregion

        #region GetIsDataProcessed
        private Boolean GetIsDataProcessed()
        {
            if (_Unicards == null) return false;

            return _Unicards.All(q => q.IsDataProcessed);
        }
        #endregion

        #region GetIsDataReceived
        private Boolean GetIsDataReceived()
        {
            if (_Unicards == null) return false;

            return _Unicards.All(q => q.IsDataReceived);
        }
        #endregion

        #region PublishDataProcessed
        /// <summary>
        /// Builds one entry per card, in the order the cards were added, carrying that card's own
        /// flag and board number, with DataProcessed as both key and name. The combined flag is
        /// true only when every card is processed.
        /// </summary>
        private void PublishDataProcessed()
        {
            if (!_EnableBroadcasts) return;

            if (EventAggregator == null) return;

            if (_Unicards == null) return;

            var args = new List<DataProcessedEventArgs>();

            foreach (var ucard in _Unicards)
                args.Add(new DataProcessedEventArgs(ucard.IsDataProcessed, ucard.BoardNumber, nameof(DataProcessed), nameof(DataProcessed)));

            EventAggregator.GetEvent<MultiUnicardDataProcessedEvent>().Publish(new MultiUnicardDataProcessedEventArgs(IsDataProcessed, args));
        }
        #endregion

        #region PublishDataReceived
        private void PublishDataReceived()
        {
            if (!_EnableBroadcasts) return;

            if (EventAggregator == null) return;

            if (_Unicards == null) return;

            var args = new List<DataReceivedEventArgs>();

            foreach (var ucard in _Unicards)
                args.Add(new DataReceivedEventArgs(ucard.IsDataReceived, ucard.BoardNumber, nameof(DataReceived), nameof(DataReceived)));

            EventAggregator.GetEvent<MultiUnicardDataReceivedEvent>().Publish(new MultiUnicardDataReceivedEventArgs(IsDataReceived, args));
        }
        #endregion        

        #region DataProcessed
        internal event DataProcessedEventHandler DataProcessed;

        /// <summary>
        /// The time stamp is the local DateTime.Now at the moment the event is raised.
        /// </summary>
        private void RaiseDataProcessed() => DataProcessed?.Invoke(this, DateTime.Now);
        #endregion

        #region DataReceived
        internal event DataReceivedEventHandler DataReceived;
        
        private void RaiseDataReceived()
        {
            if (DataReceived != null)
                DataReceived(this, DateTime.Now);
        }
        #endregion

        #region Destructor

        /// <summary>
        /// Runs only if Dispose was never called; it drops the list without unhooking from the
        /// cards.
        /// </summary>
        ~MultiUnicardDataEvents()
        {
            Dispose(false);
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Repeated calls return at once. With disposing true, the handlers are removed from each
        /// card before the list is cleared and nulled; the finalizer path only nulls the list.
        /// </summary>
        protected virtual void Dispose(Boolean disposing)
        {
            if (_Disposed) return;

            if (disposing)
            {
                UnsubscribeFromDataEvents();

                _Unicards.Clear();
            }
            _Unicards = null;

            _Disposed = true;
        }
        #endregion
    }
}
