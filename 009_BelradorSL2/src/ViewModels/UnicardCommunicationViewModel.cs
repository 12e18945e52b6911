/*
 * Reports whether one board is communicating. The constructor subscribes to
 * UnicardCommunicationEvent on a background thread, and the callback copies the value into
 * IsCommunicating only for events whose BoardNumber matches. When the value actually changes,
 * CommunicationChanged fires with the new value and a UTC timestamp. The parameterless constructor
 * passes a null aggregator and does not subscribe.
 */
using System;

using Prism.Events;

using Belrador.MVVM.Events;
using Belrador.MVVM.ViewModels.Base;
using Belrador.SLX.Events;
using Belrador.Common.Communication;

namespace Belrador.SL2.ViewModels
{
    public class UnicardCommunicationViewModel : SubViewModelBase<UnicardCommunicationEvent, UnicardCommunicationEventArgs>, ICommunication, INotifyCommunicationChanged
    {
        #region VARIABLES
        /// <summary>
        /// Compared against every event's board number. There is no switch to turn this filter off.
        /// </summary>
        private readonly byte _BoardNumber;
        private bool _IsCommunicating;
        #endregion

        #region CONSTRUCTORS
        public UnicardCommunicationViewModel()
            :base(null, false)
        {
            if ( IsDesignTime )
                return;

            _BoardNumber = 0;
        }
        public UnicardCommunicationViewModel(IEventAggregator eventAggregator, byte boardNumber)
            : base(eventAggregator, false)
        {
            if (IsDesignTime)
                return;

            _BoardNumber = boardNumber;

            // With BackgroundThread, the callback and any CommunicationChanged handlers run off
            // the publishing thread, so a handler that touches UI must marshal itself.
            SubscribeToEventAggregator(ThreadOption.BackgroundThread);
        }
        #endregion

        #region ICommunication Implementation
        public bool IsCommunicating
        {
            get { return _IsCommunicating; }
            private set
            {
                // SetProperty returns true only when the value differs. For example, a
                // false-to-true change raises the event, and a second true does not.
                if (SetProperty(ref _IsCommunicating, value, nameof(IsCommunicating)))
                    RaiseCommunicationChanged(value, DateTimeOffset.UtcNow);
            }
        }

        /// <summary>
        /// The null-conditional invoke lets a change happen with no handlers attached.
        /// </summary>
        private void RaiseCommunicationChanged(bool value, DateTimeOffset timeStamp)
        {
            CommunicationChanged?.Invoke(value, timeStamp);
        }

        public event Action<bool, DateTimeOffset> CommunicationChanged;

       

        #endregion

        #region SUBSCRIPTION

        
        /// <summary>
        /// Events for other boards are ignored, so several instances can share one aggregator, each
        /// watching its own board.
        /// </summary>
        protected override void OnChangeCallBack(UnicardCommunicationEventArgs e)
        {
            if (e.BoardNumber == _BoardNumber)
                IsCommunicating = e.Value;
        }

        

        #endregion

     

    }
}
