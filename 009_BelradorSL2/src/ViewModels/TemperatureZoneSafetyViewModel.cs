/*
 * Gives SafetyViewModelBase a concrete type with no extra behaviour; it tracks the named
 * component's trip flag.
 */
using Prism.Events;
using Belrador.SL2.ViewModels.Base;

namespace Belrador.SL2.ViewModels
{
    public class TemperatureZoneSafetyViewModel : SafetyViewModelBase
    {
        public TemperatureZoneSafetyViewModel(IEventAggregator eventAggregator, string componentName)
            : base(eventAggregator, componentName)
        {
        }

    }
}
