/*
 * Stores an event aggregator given at construction for derived types; it cannot be replaced
 * afterward and may be null.
 */
using Prism.Events;

namespace Belrador.MVVM.Models.Base
{
    public abstract class EventAggregatorBase
    {
        #region Constructors
        public EventAggregatorBase(IEventAggregator eventAggregator)
        {
            EventAggregator = eventAggregator;
        }
        #endregion

        #region Protected Properties
        protected IEventAggregator EventAggregator { get; }
        #endregion
    }
}
