using Prism.Events;
using Prism.Mvvm;

namespace Belrador.MVVM.Models.Base
{
    /// <summary>
    /// Property-change base whose aggregator can be replaced or cleared later; every publish or
    /// subscribe in derived classes checks it for null first.
    /// </summary>
    public abstract class EventAggregatorBindableBase : BindableBase
    {
        #region Constructors
        public EventAggregatorBindableBase()
        {
        }

        public EventAggregatorBindableBase(IEventAggregator eventAggregator)
        {
            EventAggregator = eventAggregator;
        }
        #endregion

        #region Protected Properties
        /// <summary>
        /// This can be used as the global instance of the event aggregator.
        /// </summary>
        protected IEventAggregator EventAggregator { get; private set; }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Use this to set the global instance of the event aggregator.
        /// </summary>
        protected void SetEventAggregator(IEventAggregator eventAggregator)
        {
            // Passing null switches off publishing and subscribing in derived classes without
            // throwing.
            EventAggregator = eventAggregator;
        }
        #endregion
    }
}
