/*
 * Receives filtered hide events and keeps the latest value whose id name and filter both match its
 * own; a change of Value raises PropertyChanged, which HideBehaviorMonitor reacts to.
 */
using Belrador.Common.Modules.HideBehavior.Base;
using Belrador.MVVM.ViewModels.Base;
using Prism.Events;

namespace Belrador.Common.Modules.HideBehavior.Filtered
{
    public sealed class HideBehaviorFilteredSubscriber<TValue, TFilter> :
        SubViewModelBase<HideBehaviorFilteredEvent<TValue, TFilter>, HideBehaviorFilteredEventArgs<TValue, TFilter>>,
        IHideBehaviorSubscriber<TValue>
    {
        private TFilter _Filter;
        private string _IdName;
        private TValue _Value;

        public HideBehaviorFilteredSubscriber(IEventAggregator eventAggregator, string idName, TFilter filter) :
            base(eventAggregator, true)
        {
            _IdName = idName;
            _Filter = filter;
        }

        public TValue Value
        {
            get => _Value;
            private set
            {
                SetProperty(ref _Value, value);
            }
        }

        protected override void OnChangeCallBack(HideBehaviorFilteredEventArgs<TValue, TFilter> e)
        {
            if (e.PropertyName != _IdName) return;
            // The incoming filter is compared with Equals, so e.Filter must be non-null; a first
            // matching value equal to default(TValue) changes nothing and raises no notification.
            if (e.Filter.Equals(_Filter)) Value = e.Value;
        }
    }
}
