using Prism.Events;

using Belrador.Common.Modules.FlowControl.ViewModel;

namespace Brivabex.Modules.FlowRate.ViewModels
{
    public class FlowRateViewModel : FlowRateViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FlowRateViewModel" /> class.
        /// </summary>
        public FlowRateViewModel()
        {

            if (IsDesignTime) { return; }

        }

        /// <summary>
        /// Passes the aggregator and 1 to the base. The parameterless constructor above is for the
        /// designer.
        /// </summary>
        internal FlowRateViewModel(IEventAggregator eventAggregator) : base(eventAggregator, 1) { }
    }
}
