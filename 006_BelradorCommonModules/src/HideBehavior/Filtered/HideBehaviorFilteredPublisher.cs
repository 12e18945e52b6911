/*
 * Publishes values on the filtered hide event for a single id name and filter, the sending side
 * matched by HideBehaviorFilteredSubscriber. SetValue stores the value and hands it to the base
 * class's RaiseOnPropertyChanged.
 */
using Belrador.MVVM.Events;
using Belrador.MVVM.Models.Base;
using Prism.Events;
using System.Runtime.CompilerServices;

namespace Belrador.Common.Modules.HideBehavior.Filtered
{
    public sealed class HideBehaviorFilteredPublisher<TValue, TFilter>:
        GenericPubBindableBase<HideBehaviorFilteredEvent<TValue, TFilter>, HideBehaviorFilteredEventArgs<TValue, TFilter>, 
        TValue, TFilter>
    {
        private TFilter _Filter;
        private string _IdName;
        private TValue _Value;

        public HideBehaviorFilteredPublisher(IEventAggregator eventAggregator, string idName,
            TFilter filter):
            base(eventAggregator)
        {
            _IdName = idName;
            _Filter = filter;
        }

        public TValue Value => _Value;
        public void SetValue(TValue value)
        {
            _Value = value;
            RaiseOnPropertyChanged(value);
        }

        protected override HideBehaviorFilteredEventArgs<TValue, TFilter> CreateEventArgs(TValue value, TFilter filter,
            [CallerMemberName] string propertyName = null, object sender = null)
        {
            // The stored filter and id name are used instead of the filter and propertyName
            // arguments, so every event from this publisher carries the tags subscribers compare
            // against.
            return new HideBehaviorFilteredEventArgs<TValue, TFilter>(value, _Filter, _IdName, sender);
        }
    }
}
