/*
 * Passes an event aggregator and a component name straight to SafetyViewModelBase and adds no
 * behaviour of its own.
 */
using Belrador.SL2.ViewModels.Base;
using Prism.Events;

namespace Brivabex.Infrastructure.ViewModels
{
    public class TemperatureSafetyViewModel : SafetyViewModelBase
    {
        internal TemperatureSafetyViewModel(IEventAggregator eventAggregator, string componentName) : base(eventAggregator, componentName)
        {

        }
    }
}
