/*
 * Combines five child viewmodels (elapsed, error, status, application start and up time) into one
 * bindable status surface. Each constructor builds the children from its own arguments: nothing
 * for design time, the event aggregator alone, or the aggregator plus process name and group
 * filters. Only the elapsed, error and status children take those filters. The event constructors
 * then hook every child's PropertyChanged and re-raise it under the same name, so a binding on
 * this object's Elapsed, Error, Status, StartTime or UpTime refreshes when the child changes.
 * Dispose removes those handlers before disposing the children.
 */
using System;
using System.ComponentModel;
using Belrador.Common.Modules.ApplicationStatus.Events;
using Belrador.Common.Modules.Process;
using Belrador.MVVM.ViewModels.Base;
using Prism.Events;

namespace Belrador.Common.Modules.ApplicationStatus.ViewModels
{
    public abstract class ApplicationStatusViewModelBase : BelradorViewModelBase, IDisposable, IProcessStatus
    {        
        #region Fields
        private readonly ApplicationStartViewModel _ApplicationStartViewModel;
        private readonly ApplicationUpTimeViewModel _ApplicationUpTimeViewModel;
        private readonly ElapsedViewModel _ElapsedViewModel;
        private readonly ErrorViewModel _ErrorViewModel;
        private readonly StatusViewModel _StatusViewModel;

        private bool _Disposed;
        #endregion Fields

        #region Constructors               
        /// <summary>
        /// Design-time constructor: the children get no aggregator and no handlers are attached, so
        /// child changes are not re-raised by this object.
        /// </summary>
        public ApplicationStatusViewModelBase()
        {
            _ElapsedViewModel = new ElapsedViewModel();
            _ErrorViewModel = new ErrorViewModel();
            _StatusViewModel = new StatusViewModel();
            _ApplicationStartViewModel = new ApplicationStartViewModel();
            _ApplicationUpTimeViewModel = new ApplicationUpTimeViewModel();
        }

        /// <summary>
        /// Empties the error child's text. When this object is subscribed, the child's resulting
        /// Error and IsErrorVisible notifications are re-raised here.
        /// </summary>
        protected void ClearError()
        {
            _ErrorViewModel.Clear();
        }

        public ApplicationStatusViewModelBase(IEventAggregator eventAggregator) : base(eventAggregator)
        {
            _ElapsedViewModel = new ElapsedViewModel(eventAggregator);
            _ErrorViewModel = new ErrorViewModel(eventAggregator);
            _StatusViewModel = new StatusViewModel(eventAggregator);
            _ApplicationStartViewModel = new ApplicationStartViewModel(eventAggregator);
            _ApplicationUpTimeViewModel = new ApplicationUpTimeViewModel(eventAggregator);

            SubscribeToEvents();
        }

        /// <summary>
        /// Filtered constructor: the process name and group settings reach only the elapsed, error
        /// and status children. The start and up time children get the aggregator alone.
        /// </summary>
        public ApplicationStatusViewModelBase(IEventAggregator eventAggregator, string processName, bool useProcessName, string processGroup = null, bool useProcessGroup = false)
        {
            _ElapsedViewModel = new ElapsedViewModel(eventAggregator, processName, useProcessName, processGroup, useProcessGroup);
            _ErrorViewModel = new ErrorViewModel(eventAggregator, processName, useProcessName, processGroup, useProcessGroup);
            _StatusViewModel = new StatusViewModel(eventAggregator, processName, useProcessName, processGroup, useProcessGroup);
            _ApplicationStartViewModel = new ApplicationStartViewModel(eventAggregator);
            _ApplicationUpTimeViewModel = new ApplicationUpTimeViewModel(eventAggregator);

            SubscribeToEvents();
        }
        #endregion Constructors      
                
        #region Properties 
            
        public virtual string Elapsed
        {
            // The hh specifier shows only the hours part (0–23) and drops whole days, so 1 day 2 h
            // 3 m 4 s reads "02:03:04". Colons must be escaped in TimeSpan custom formats.
            get { return _ElapsedViewModel.Elapsed.ToString("hh\\:mm\\:ss"); }
        }

        /// <summary>
        /// The interface view returns the raw TimeSpan, while the public property of the same name
        /// returns the formatted string.
        /// </summary>
        TimeSpan IProcessStatus.Elapsed
        {
            get { return _ElapsedViewModel.Elapsed; }
        }

        public virtual string Error
        {
            get { return _ErrorViewModel.Error; }
        }

        public virtual DateTime StartTime
        {
            get { return _ApplicationStartViewModel.StartTime; }
        }

        public virtual string Status
        {
            get { return _StatusViewModel.Status; }
        }

        public virtual string UpTime
        {
            get { return _ApplicationUpTimeViewModel.UpTime; }
        }

        #endregion Properties
        #region Methods        
        /// <summary>
        /// Re-raises the change under the child's own property name, which works because the child
        /// names match this class's property names.
        /// </summary>
        private void Subscribed_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(e.PropertyName);
        }

        private void SubscribeToEvents()
        {
            if (_ElapsedViewModel != null) _ElapsedViewModel.PropertyChanged += Subscribed_PropertyChanged;
            if (_ErrorViewModel != null) _ErrorViewModel.PropertyChanged += Subscribed_PropertyChanged;
            if (_StatusViewModel != null) _StatusViewModel.PropertyChanged += Subscribed_PropertyChanged;
            if (_ApplicationStartViewModel != null) _ApplicationStartViewModel.PropertyChanged += Subscribed_PropertyChanged;
            if (_ApplicationUpTimeViewModel != null) _ApplicationUpTimeViewModel.PropertyChanged += Subscribed_PropertyChanged;
        }

        private void UnsubscribeFromEvents()
        {
            if (_ElapsedViewModel != null) _ElapsedViewModel.PropertyChanged -= Subscribed_PropertyChanged;
            if (_ErrorViewModel != null) _ErrorViewModel.PropertyChanged -= Subscribed_PropertyChanged;
            if (_StatusViewModel != null) _StatusViewModel.PropertyChanged -= Subscribed_PropertyChanged;
            if (_ApplicationStartViewModel != null) _ApplicationStartViewModel.PropertyChanged -= Subscribed_PropertyChanged;
            if (_ApplicationUpTimeViewModel != null) _ApplicationUpTimeViewModel.PropertyChanged -= Subscribed_PropertyChanged;
        }
        #endregion Methods

        #region IDisposable support

        ~ApplicationStatusViewModelBase()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Handlers are removed before the children are disposed. On the finalizer path (disposing
        /// false) the children are left alone, and the flag turns any later call into a no-op.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_Disposed) return;

            if (disposing)
            {
                UnsubscribeFromEvents();

                _ElapsedViewModel?.Dispose();
                _ErrorViewModel?.Dispose();
                _StatusViewModel?.Dispose();
                _ApplicationStartViewModel?.Dispose();
                _ApplicationUpTimeViewModel?.Dispose();
            }            

            _Disposed = true;
        }        
        #endregion
    }
}
