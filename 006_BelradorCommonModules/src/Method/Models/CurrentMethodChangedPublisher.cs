/*
 * Publishes CurrentMethodChangedEvent with a method extension tagged by the filter given at
 * construction. Only subscribers created with the same filter act on it.
 */
namespace Belrador.Common.Modules.Method.Models
{
    using Belrador.Common.Modules.Method.Events;
    using Belrador.MVVM.Models.Base;
    using Prism.Events;

    public sealed class CurrentMethodChangedPublisher : EventAggregatorBindableBase
    {
        #region Fields

        private readonly string _Filter;

        #endregion Fields

        #region Constructors

        public CurrentMethodChangedPublisher(IEventAggregator eventAggregator, string filter) : base(eventAggregator)
        {
            _Filter = filter;
        }

        #endregion Constructors

        #region Methods

        public void RaiseCurrentMethodChanged(string methodExtension)
        {
            // If there is no event aggregator, the null-conditional makes this call do nothing.
            EventAggregator?.GetEvent<CurrentMethodChangedEvent>().
                Publish(new CurrentMethodChangedEventArgs(methodExtension, _Filter));
        }

        #endregion Methods
    }
}
