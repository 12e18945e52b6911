/*
 * Tracks whether continuing is allowed for the configured process name and group. It takes the
 * flag from incoming args only when the base filter matches their filter and group.
 */
using Belrador.Common.Modules.ApplicationStatus.Events;
using Belrador.Common.Modules.ApplicationStatus.ViewModels.Base;
using Prism.Events;

namespace Belrador.Common.Modules.ApplicationStatus.ViewModels
{
    public class IsContinueEnabledViewModel : ProcessFilteredViewModelBase<IsContinueEnabledEvent, IsContinueEnabledEventArgs>
    {
        #region Fields        
        #endregion Fields

        #region Constructors
        public IsContinueEnabledViewModel() : base(null) {}

        public IsContinueEnabledViewModel(IEventAggregator eventAggregator) : base(eventAggregator) {}

        public IsContinueEnabledViewModel(IEventAggregator eventAggregator, string processName, bool useProcessName, string processGroup = null, bool useProcessGroup = false) :base(eventAggregator, processName, useProcessName, processGroup, useProcessGroup) {}
        #endregion Constructors
        #region Properties
        
        /// <summary>
        /// A plain auto-property, so its change notification is raised by hand in the callback.
        /// </summary>
        public bool IsContinueEnabled { get; private set; }
        
        #endregion Properties
        #region Methods        
        protected override void OnChangeCallBack(IsContinueEnabledEventArgs e)
        {
            if (GetDoesFilterMatch(e.Filter, e.ProcessGroup))
            {
                IsContinueEnabled = e.Value;
                // Raised after every matching args, even when the value is unchanged, because
                // nothing here compares the old and new values.
                RaisePropertyChanged(nameof(IsContinueEnabled));
            }
        }        
        #endregion Methods
    }
}
