/*
 * Keeps the status view's communication flag and its process and step times in step with events
 * from the event aggregator. The internal constructor subscribes to process start changes and,
 * except in test mode, to instrument communication changes. It also watches its own Elapsed
 * property: each change copies Elapsed into StepTime and recomputes ProcessTime from the start
 * time that the last process start stored. Dispose removes the subscriptions.
 */
namespace Brivabex.Modules.ApplicationStatus.ViewModels
{
    #region Using Statements

	using System;
	using Belrador.MVVM.Events;
	using Belrador.MVVM;
	using Belrador.Common.Modules;
	using Prism.Commands;
	using Prism.Events;
	using Belrador.SLX.Events;
	using System.Windows;
	using Belrador.Common.Modules.ApplicationStatus.Events;
	using Belrador.Common.Modules.ApplicationStatus.ViewModels;
	using Brivabex.Infrastructure.ViewModels;
	
	#endregion Using Statements

	public sealed class ApplicationStatusViewModel : ApplicationStatusViewModelBase, IDisposable
	{
		#region Private Fields

		#region Multi-Instrument Fields
		private bool _IsCommunicating;
        /// <summary>
        /// Written only by ResetProcessAndStepTime, so until a process start arrives it keeps its
        /// default DateTime value.
        /// </summary>
        private DateTime _ProcessStartTime;
        private string _ProcessTime;
        private string _StepTime;
        #endregion Multi-Instrument Fields

        private bool _Disposed;
		#endregion Private Fields

        #region Constructors

        /// <summary>
        /// Subscribes to nothing and creates no pressure sensors, so PressureSensors stays null
        /// here.
        /// </summary>
        public ApplicationStatusViewModel()
	    {
	        if (IsDesignTime)
	        {
	        }
        }

		internal ApplicationStatusViewModel(IEventAggregator eventAggregator, bool isTestMode) : base(eventAggregator)
		{
		    IsTestMode = isTestMode;
		    PressureSensors = new PressureSensorsViewModel(eventAggregator);

		    // A process start restarts the process and step times; each step time heard moves
		    // them on.
		    EventAggregator?.GetEvent<ProcessStartTimeChangedEvent>().Subscribe(OnProcessStartTimeChanged);
		    // StepTime and ProcessTime raise their own names when set, so this handler does not
		    // call itself again.
		    PropertyChanged += (s, e) => { if (e.PropertyName == nameof(Elapsed)) UpdateProcessAndStepTime(); };

            // Test mode never subscribes to communication events, and since only OnComCallBack
            // sets the flag, it stays true.
            if (IsTestMode) IsCommunicating = true;
			else SubscribeToEvents();
        }

	    #endregion Constructors

		#region Public Properties

	    public bool IsTestMode { get; }


        public bool IsCommunicating
	    {
	        get { return _IsCommunicating; }
	        private set { this.SetProperty(ref _IsCommunicating, value, nameof(IsCommunicating)); }
	    }

	    #region Multi-Instrument Properties

        public string ProcessTime
        {
            get { return _ProcessTime; }
            set { SetProperty(ref _ProcessTime, value, nameof(ProcessTime)); }
        }

        public string StepTime
        {
            get { return _StepTime; }
            set { SetProperty(ref _StepTime, value, nameof(StepTime)); }
        }

	    #endregion Multi-Instrument Properties
        
        public PressureSensorsViewModel PressureSensors { get; private set; }

        
		#endregion Public Properties

        #region Event Callbacks

		private void OnComCallBack(MultiUnicardCommunicationEventArgs obj)
		{
            // The flag follows the event's value directly.
            IsCommunicating = obj.Value;
		    if (obj.Value != false) return;
		    foreach (var unicard in obj.Unicards)
		    {
		        if (unicard.Value) continue;
            }
        }

		private void OnProcessStartTimeChanged(ProcessStartTimeChangedEventArgs e)
		{
			// The end of a process is published as no start time, which leaves the times running.
			if (e.Value != null) ResetProcessAndStepTime();
		}

		#endregion Event Callbacks

		#region Private Methods

		private void SubscribeToEvents()
		{
			EventAggregator?.GetEvent<MultiUnicardCommunicationEvent>().Subscribe(OnComCallBack);
		}

		private void UnsubscribeFromEvents()
		{
			EventAggregator?.GetEvent<MultiUnicardCommunicationEvent>().Unsubscribe(OnComCallBack);
			EventAggregator?.GetEvent<ProcessStartTimeChangedEvent>().Unsubscribe(OnProcessStartTimeChanged);
		}

        private void ResetProcessAndStepTime()
        {
            _ProcessStartTime = DateTime.Now;
            // TimeSpan.Zero prints as "00:00:00", the same shape as the hh:mm:ss format used when
            // updating.
            ProcessTime = TimeSpan.Zero.ToString();
            StepTime = TimeSpan.Zero.ToString();
        }

        private void UpdateProcessAndStepTime()
        {
            StepTime = Elapsed;
            // The hh format keeps only the hours part, so 1 h 2 min 5 s gives "01:02:05", while 25
            // hours gives "01:00:00".
            ProcessTime = DateTime.Now.Subtract(_ProcessStartTime).ToString(@"hh\:mm\:ss");
        }
        #endregion Private Methods

        #region IDisposable Members

        protected override void Dispose(bool disposing)
		{
			// The flag makes unsubscribing happen once even if Dispose runs again; the base call
			// still runs every time.
			if (!_Disposed)
			{
				if (disposing)
				{
					UnsubscribeFromEvents();
				}

				_Disposed = true;
			}

			base.Dispose(disposing);
		}

		#endregion
	}
}
