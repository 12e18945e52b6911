/*
 * Base for the step status display. It owns two StepCollectionViewModel instances for column
 * indexes 0 and 1 and exposes their collections as Column1 and Column2. It also subscribes itself
 * to StepChangedEvent so that subclasses can update those items. Column 2 starts hidden, and
 * disposing this view model disposes both columns.
 */
using System;
using System.Collections.ObjectModel;
using Belrador.Common.Modules.ApplicationStatus.ViewModels.Base;
using Belrador.Common.Modules.StepStatus.Events;
using Belrador.Common.Modules.StepStatus.Models;
using Prism.Events;

namespace Belrador.Common.Modules.StepStatus.ViewModels
{
    public abstract class StepStatusViewModelBase : ProcessFilteredViewModelBase<StepChangedEvent, StepChangedEventArgs>, IDisposable
    {
        private readonly StepCollectionViewModel _Vm1;
        
		private readonly StepCollectionViewModel _Vm2;
        
		private bool _ShowColumn2;
        
		private bool _Disposed;

        
		/// <summary>
		/// Passes a null event aggregator down to this view model and to both columns.
		/// </summary>
		public StepStatusViewModelBase() : this(null)
        {
        }

        /// <summary>
        /// The column view models are created before the design-time check, so Column1 and Column2
        /// are never null. At design time there is no subscription here, and ShowColumn2 keeps its
        /// default of false.
        /// </summary>
        public StepStatusViewModelBase(IEventAggregator eventAggregator) : base(eventAggregator)
        {
            _Vm1 = new StepCollectionViewModel(eventAggregator, 0);
            _Vm2 = new StepCollectionViewModel(eventAggregator, 1);
            if (IsDesignTime)
                return;
            SubscribeToEventAggregator();
            DisableColumn2();
        }

        public bool ShowColumn2
        {
            get
            {
                return _ShowColumn2;
            }
            private set
            {
                SetProperty(ref _ShowColumn2, value);
            }
        }
		
		/// <summary>
		/// Both columns get the same process name and group settings as this view model, so all
		/// three listen to the same process.
		/// </summary>
		public StepStatusViewModelBase(IEventAggregator eventAggregator, string processName, bool useProcessName, string processGroup = null, bool useProcessGroup = false)
            : base(eventAggregator, processName: processName, useProcessName: useProcessName, processGroup: processGroup, useProcessGroup: useProcessGroup)
        {
            _Vm1 = new StepCollectionViewModel(eventAggregator, processName, useProcessName, processGroup, useProcessGroup, 0);
            _Vm2 = new StepCollectionViewModel(eventAggregator, processName, useProcessName, processGroup, useProcessGroup, 1);
            SubscribeToEventAggregator();
            DisableColumn2();
        }

        protected void EnableColumn2()
        {
            ShowColumn2 = true;
        }

        protected void DisableColumn2()
        {
            ShowColumn2 = false;
        }

        public ObservableCollection<StepItem> Column1 => _Vm1.Collection;

        public ObservableCollection<StepItem> Column2 => _Vm2.Collection;

        /// <summary>
        /// Both columns are disposed, which clears their collections, before the base dispose runs.
        /// A second call skips that part.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    //Free managed resources.

                    _Vm1?.Dispose();
                    _Vm2?.Dispose();
                }

                _Disposed = true;
            }
            base.Dispose(disposing);
        }
    }
}
