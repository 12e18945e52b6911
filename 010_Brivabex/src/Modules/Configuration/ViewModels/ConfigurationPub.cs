using Belrador.MVVM.Models.Base;
using Brivabex.Infrastructure.Events;
using Brivabex.Modules.Configuration.Models;
using Prism.Events;

namespace Brivabex.Modules.Configuration.ViewModels
{
    /// <summary>
    /// Publishes ConfigurationModel changes as ConfigViewModelChangedEvent through the event
    /// aggregator, and raises them again as its own PropertyChanged for the configuration screen.
    /// </summary>
    public sealed class ConfigurationPub : DataModelPublisher<ConfigurationModel, ConfigViewModelChangedEvent, ConfigViewModelChangedEventArgs, object>
    {
        public ConfigurationPub(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
            EnableOnPropertyChangedRebroadcast();
        }
    }
}
