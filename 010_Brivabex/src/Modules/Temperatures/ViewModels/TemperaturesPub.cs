/*
 * Publishes TemperaturesModel changes through the Prism event aggregator as
 * TemperaturesViewModelChangedEvent, using the DataModelPublisher base. Its constructor switches
 * on rebroadcast of property-changed notifications.
 */
using Prism.Events;

using Brivabex.Infrastructure.Events;
using Brivabex.Modules.Temperatures.Models;
using Belrador.MVVM.Models.Base;

namespace Brivabex.Modules.Temperatures.ViewModels
{
    public sealed class TemperaturesPub : DataModelPublisher<TemperaturesModel, TemperaturesViewModelChangedEvent, TemperaturesViewModelChangedEventArgs, object>
    {
        #region Constructor
        public TemperaturesPub(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
            EnableOnPropertyChangedRebroadcast();
        }
        #endregion
    }
}
