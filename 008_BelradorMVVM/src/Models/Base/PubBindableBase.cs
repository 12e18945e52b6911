/*
 * Publishes a property name on the aggregator's shared PropertyChangedEvent, not on BindableBase's
 * own PropertyChanged event. When the aggregator is null, nothing is published.
 */
using System.Runtime.CompilerServices;
using Belrador.MVVM.Events;
using Prism.Events;
using Prism.Mvvm;

namespace Belrador.MVVM.Models.Base
{
    [System.Diagnostics.DebuggerStepThrough]
    public abstract class PubBindableBase : EventAggregatorBindableBase
    {
        public PubBindableBase(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
        }

        #region Protected Methods
        protected void RaiseOnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            if (EventAggregator != null)
                EventAggregator.GetEvent<PropertyChangedEvent>().Publish(new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
