/*
 * Publishes DefaultMethodChangedEvent with a method extension tagged by the filter given at
 * construction. Only subscribers created with the same filter act on it.
 */
namespace Belrador.Common.Modules.Method.Models
{
    using Belrador.Common.Modules.Method.Events;
    using Belrador.MVVM.Models.Base;
    using Prism.Events;

    public sealed class DefaultMethodChangedPublisher : EventAggregatorBindableBase
    {
        #region Fields

        private readonly string _Filter;

        #endregion Fields

        #region Constructors

        public DefaultMethodChangedPublisher(IEventAggregator eventAggregator, string filter) : base(eventAggregator)
        {
            _Filter = filter;
        }

        #endregion Constructors

        #region Methods

        public void RaiseDefaultMethodChanged(string methodExtension)
        {
            // If there is no event aggregator, the null-conditional makes this call do nothing.
            EventAggregator?.GetEvent<DefaultMethodChangedEvent>().
                Publish(new DefaultMethodChangedEventArgs(methodExtension, _Filter));
        }

        #endregion Methods
    }
}
