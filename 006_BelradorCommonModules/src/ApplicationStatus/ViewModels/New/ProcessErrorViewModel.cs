/*
 * Holds the latest error text for processes chosen by name and group filters. An error is accepted
 * only when the base's CanAcceptIncoming check passes for its filter and group.
 */
using System.Collections.Generic;
using Belrador.Common.Modules.ApplicationStatus.Events;
using Prism.Events;

namespace Belrador.Common.Modules.ApplicationStatus.ViewModels.New
{
    public class ProcessErrorViewModel : ProcessStateViewModelBase<ErrorChangedEvent, ErrorChangedEventArgs>
    {
        #region Fields
        private string _Error;
        #endregion Fields

        #region Constructors
        public ProcessErrorViewModel() : base(null)
        {
            // Placeholder text shown by the parameterless design-time instance.
            Error = "Design Time";
        }

        public ProcessErrorViewModel(IEventAggregator eventAggregator) : base(eventAggregator) { }

        public ProcessErrorViewModel(IEventAggregator eventAggregator, ProcessFilterOn filterOn, ProcessFilterBehavior filterBehavior, IEnumerable<string> processNames, IEnumerable<string> processGroups) : base(eventAggregator, filterOn, filterBehavior, processNames, processGroups) {}
        #endregion Constructors

        #region Properties

        public string Error
        {
            get { return _Error; }
            private set { SetProperty(ref _Error, value); }
        }
        #endregion Properties
        #region Methods
        protected override void OnChangeCallBack(ErrorChangedEventArgs e)
        {
            if (CanAcceptIncoming(e.Filter, e.ProcessGroup))
            {
                // The source group and name are recorded before Error is set, so handlers of the
                // Error change already see which process sent it.
                LastGroupNameAccepted = e.ProcessGroup;
                LastProcessNameAccepted = e.Filter;
                Error = e.Value;
            }
        } 
        #endregion Methods
    }
}
