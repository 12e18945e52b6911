using System;
using System.Collections.Generic;
using System.Linq;
using Belrador.Common.Modules.ApplicationStatus.Events;
using Belrador.MVVM.ViewModels.Base;
using Prism.Events;

namespace Belrador.Common.Modules.ApplicationStatus.ViewModels
{
    // -- aggregated views are used by top level views to listen and aggregate responses from status events

    /// <summary>
    /// Provides an aggregated viewmodel listening to all <see cref="IsBusyViewModel"/> instance accoridng to
    /// the process names requested.
    /// </summary>
    public sealed class AggregatedIsBusyViewModel : BelradorViewModelBase, IDisposable
    {        
        #region Fields               
        private bool _Disposed;

        private List<IsBusyViewModel> _IsBusyViewModels = new List<IsBusyViewModel>();
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Leaves the list empty: IsBusy is false and BusyProcessNames is empty.
        /// </summary>
        public AggregatedIsBusyViewModel() {}
        #endregion Constructors

        #region Event Key Constructors               
        /// <summary>
        /// Creates one process-name-filtered IsBusyViewModel per entry, all sharing the same group
        /// settings. A name given twice gets two view models and can appear twice in
        /// BusyProcessNames.
        /// </summary>
        public AggregatedIsBusyViewModel(IEventAggregator eventAggregator, IEnumerable<string> processNames, string processGroup = null, bool useProcessGroup = false) :base(eventAggregator)
        {
            if (processNames == null || !processNames.Any()) throw new ArgumentException("processNames cannot be null or empty if using process names", nameof(processNames));
            if (EventAggregator == null) throw new ArgumentNullException(nameof(eventAggregator), "eventAggregator cannot be null");

            CreateIsBusyViewModels(processNames, processGroup, useProcessGroup);
        }
        #endregion Event Key Constructors

        #region Properties     
                   
        /// <summary>
        /// Gets the list of process names currently handling a busy status.  Used as the message to the user.
        /// </summary>
        public IEnumerable<string> BusyProcessNames => _IsBusyViewModels.Where(q => q.IsBusy).Select(q => q.ProcessNameFilter).ToList() ?? new List<string>();

        /// <summary>
        /// Indictaes the any processes are currently running and considered busy
        /// </summary>
        public bool IsBusy => _IsBusyViewModels.Any(q => q.IsBusy);

        #endregion Properties
        #region Methods                
        private void CreateIsBusyViewModels(IEnumerable<string> processNames, string processGroup, bool useProcessGroup)
        {
            processNames.ToList().ForEach(processName => _IsBusyViewModels.Add(new IsBusyViewModel(EventAggregator, processName, true, processGroup, useProcessGroup)));
            
        }        
        #endregion Methods

        #region IDisposable support

        ~AggregatedIsBusyViewModel()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Children are disposed only through Dispose(). Afterwards the list is null, so IsBusy and
        /// BusyProcessNames must not be read.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_Disposed) return;

            if (disposing)
            {
                _IsBusyViewModels?.ForEach(q => q?.Dispose());
            }

            // no longer referencing anything outside this class
            _IsBusyViewModels.Clear();
            _IsBusyViewModels = null;

            _Disposed = true;
        }
        #endregion
    }
}
