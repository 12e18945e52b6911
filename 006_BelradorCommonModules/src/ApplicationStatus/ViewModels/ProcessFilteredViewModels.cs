/*
 * Defines five single-value viewmodels, each tied to one status event type through the shared
 * filtered base: elapsed time, error text, busy flag, process start time and status text. Every
 * callback calls GetDoesFilterMatch with the args' filter and process group and copies the value
 * only on a match, so an instance set up for one process ignores other processes' events. The
 * parameterless constructors pass a null aggregator for design time, and two of them seed a
 * placeholder value. The application status base composes the elapsed, error and status types, and
 * the aggregated busy viewmodel builds one busy instance per process name.
 */
using System;
using Belrador.Common.Modules.ApplicationStatus.Events;
using Belrador.Common.Modules.ApplicationStatus.ViewModels.Base;
using Prism.Events;

namespace Belrador.Common.Modules.ApplicationStatus.ViewModels
{
    #region ProcessFilteredViewModel Implementations

    /// <summary>
    /// <see cref="ProcessFilteredViewModelBase{TEvent, TEventArgs}"/> implementation for <see cref="ElapsedViewModel"/> event key filtering
    /// </summary>
    public class ElapsedViewModel :
        ProcessFilteredViewModelBase<ElapsedChangedEvent, ElapsedChangedEventArgs>
    {
        private TimeSpan _Elasped;

        #region Constructors

        /// <summary>
        /// Design-time constructor with a null aggregator and no starting value, so Elapsed stays
        /// at zero.
        /// </summary>
        public ElapsedViewModel() : base(null) { }

        public ElapsedViewModel(IEventAggregator eventAggregator) : base(eventAggregator) {}

        public ElapsedViewModel(IEventAggregator eventAggregator, string processName, bool useProcessName, string processGroup = null, bool useProcessGroup = false) : base(eventAggregator, processName, useProcessName, processGroup, useProcessGroup) {}
        #endregion Constructors
        #region Properties

        /// <summary>
        /// Set only from matching args. SetProperty raises the change, which the application status
        /// base re-raises for its formatted Elapsed.
        /// </summary>
        public TimeSpan Elapsed
        {
            get { return _Elasped; }
            private set { SetProperty(ref _Elasped, value); }
        }
        #endregion Properties

        #region Methods        
        protected override void OnChangeCallBack(ElapsedChangedEventArgs e)
        {
            // For example, matching args carrying 90 seconds set Elapsed to 1:30, which the status
            // base then shows as "00:01:30".
            if (GetDoesFilterMatch(e.Filter, e.ProcessGroup)) Elapsed = e.Value;
        }        
        #endregion Methods
    }

    /// <summary>
    /// <see cref="ProcessFilteredViewModelBase{TEvent, TEventArgs}"/> implementation for <see cref="ErrorViewModel"/> event key filtering
    /// </summary>
    public class ErrorViewModel :
        ProcessFilteredViewModelBase<ErrorChangedEvent, ErrorChangedEventArgs>
    {
        private string _Error;

        #region Constructors

        public ErrorViewModel() : base(null) { }

        public ErrorViewModel(IEventAggregator eventAggregator) : base(eventAggregator) {}

        public ErrorViewModel(IEventAggregator eventAggregator, string processName, bool useProcessName, string processGroup = null, bool useProcessGroup = false) : base(eventAggregator, processName, useProcessName, processGroup, useProcessGroup) {}


        /// <summary>
        /// Empties the text, which makes IsErrorVisible false and raises that change through the
        /// setter.
        /// </summary>
        public void Clear()
        {
            Error = string.Empty;
        }

        #endregion Constructors
        #region Properties

        public string Error
        {
            get { return _Error; }
            private set
            {
                // IsErrorVisible depends on Error, so its change is raised only when SetProperty
                // reports that the text actually changed.
                if (SetProperty(ref _Error, value))
                    RaisePropertyChanged(nameof(IsErrorVisible));
            }
        }

        /// <summary>
        /// Null, empty and whitespace-only text all count as no error. For example, "  " gives
        /// false and "Timeout" gives true.
        /// </summary>
        public bool IsErrorVisible => !String.IsNullOrWhiteSpace(Error);
        #endregion Properties

        #region Methods           
        protected override void OnChangeCallBack(ErrorChangedEventArgs e)
        {
            // Matching args with empty text hide the error, and matching args with text show it.
            if (GetDoesFilterMatch(e.Filter, e.ProcessGroup)) Error = e.Value;
        }   
        #endregion Methods
    }

    /// <summary>
    /// <see cref="ProcessFilteredViewModelBase{TEvent, TEventArgs}"/> implementation for <see cref="IsBusyViewModel"/> event key filtering
    /// </summary>
    internal sealed class IsBusyViewModel :
        ProcessFilteredViewModelBase<IsBusyChangedEvent, IsBusyChangedEventArgs>
    {
        private bool _IsBusy;

        public IsBusyViewModel() : base(null) { }

        #region Constructors

        public IsBusyViewModel(IEventAggregator eventAggregator) : base(eventAggregator) {}

        /// <summary>
        /// The aggregated busy viewmodel uses this constructor with useProcessName true, one
        /// process name as the filter, and the shared group settings.
        /// </summary>
        public IsBusyViewModel(IEventAggregator eventAggregator, string processName, bool useProcessName, string processGroup = null, bool useProcessGroup = false) :base(eventAggregator, processName, useProcessName, processGroup, useProcessGroup) {}
        #endregion Constructors

        #region Properties

        /// <summary>
        /// The aggregated busy viewmodel reads this for each instance. Any true makes its IsBusy
        /// true and adds this instance's ProcessNameFilter to the busy list.
        /// </summary>
        public bool IsBusy
        {
            get { return _IsBusy; }
            private set { SetProperty(ref _IsBusy, value); }
        }
        #endregion Properties
        #region Methods        
        protected override void OnChangeCallBack(IsBusyChangedEventArgs e)
        {
            // Matching args with false clear the busy flag. Non-matching args leave the previous
            // value, even true, untouched.
            if (GetDoesFilterMatch(e.Filter, e.ProcessGroup)) IsBusy = e.Value;
        }        
        #endregion Methods
    }

    /// <summary>
    /// <see cref="ProcessFilteredViewModelBase{TEvent, TEventArgs}"/> implementation for <see cref="ProcessStartTimeViewModel"/> event key filtering
    /// </summary>
    public class ProcessStartTimeViewModel :
        ProcessFilteredViewModelBase<ProcessStartTimeChangedEvent, ProcessStartTimeChangedEventArgs>
    {
        #region Fields        
        /// <summary>
        /// Nullable: event-constructed instances stay null until matching args arrive, while the
        /// design-time constructor fills in the current time.
        /// </summary>
        private DateTime? _ProcessStartTime;
        #endregion Fields

        #region Constructors

        public ProcessStartTimeViewModel() : base(null)
        {
            ProcessStartTime = DateTime.Now;
        }

        public ProcessStartTimeViewModel(IEventAggregator eventAggregator) : base(eventAggregator) { }

        public ProcessStartTimeViewModel(IEventAggregator eventAggregator, string processName, bool useProcessName, string processGroup = null, bool useProcessGroup = false) : base(eventAggregator, processName, useProcessName, processGroup, useProcessGroup) { }
        #endregion Constructors
        #region Properties

        public DateTime? ProcessStartTime
        {
            get { return _ProcessStartTime; }
            private set { SetProperty(ref _ProcessStartTime, value); }
        }
        #endregion Properties
        #region Methods        
        protected override void OnChangeCallBack(ProcessStartTimeChangedEventArgs e)
        {
            if (GetDoesFilterMatch(e.Filter, e.ProcessGroup)) ProcessStartTime = e.Value;
        }        
        #endregion Methods
    }

    /// <summary>
    /// <see cref="ProcessFilteredViewModelBase{TEvent, TEventArgs}"/> implementation for <see cref="StatusViewModel"/> event key filtering
    /// </summary>
    public class StatusViewModel :
        ProcessFilteredViewModelBase<StatusChangedEvent, StatusChangedEventArgs>
    {
        #region Fields
        private string _Status;
        #endregion Fields
        #region Constructors

        public StatusViewModel() : base(null)
        {
            // Placeholder so a design-time instance shows text without any events.
            Status = "Design Time";
        }

        public StatusViewModel(IEventAggregator eventAggregator) : base(eventAggregator)
        {}

        public StatusViewModel(IEventAggregator eventAggregator, string processName, bool useProcessName, string processGroup = null, bool useProcessGroup = false) : base(eventAggregator, processName, useProcessName, processGroup, useProcessGroup) {}
        #endregion Constructors
        #region Properties

        public string Status
        {
            get { return _Status; }
            private set { SetProperty(ref _Status, value); }
        }
        #endregion Properties
        #region Methods        
        protected override void OnChangeCallBack(StatusChangedEventArgs e)
        {
            // Matching args replace the whole status text, and non-matching ones are dropped.
            if (GetDoesFilterMatch(e.Filter, e.ProcessGroup)) Status = e.Value;
        }        
        #endregion Methods
    }
    #endregion ProcessFilteredViewModel Implementations
}
