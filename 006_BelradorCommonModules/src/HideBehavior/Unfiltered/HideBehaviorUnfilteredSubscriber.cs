/*
 * Receives unfiltered hide events for one id name and exposes the latest value through Value,
 * whose PropertyChanged drives HideBehaviorMonitor.
 */
using Belrador.Common.Modules.HideBehavior.Base;
using Belrador.MVVM.ViewModels.Base;
using Prism.Events;

namespace Belrador.Common.Modules.HideBehavior.Unfiltered
{
    public sealed class HideBehaviorUnfilteredSubscriber<TValue> :
        SubViewModelBase<HideBehaviorUnfilteredEvent<TValue>, HideBehaviorUnfilteredEventArgs<TValue>>,
        IHideBehaviorSubscriber<TValue>
    {
        private string _IdName;
        private TValue _Value;
        private bool _IsFirstSet = true;

        public HideBehaviorUnfilteredSubscriber(IEventAggregator eventAggregator, string idName) :
            base(eventAggregator, true)
        {
            _IdName = idName;
        }

        public TValue Value
        {
            get => _Value;
            private set
            {
                // SetProperty returns false when the value equals the field, so the first value
                // could be missed: for int, a first 0 equals the default 0, and the first-set
                // branch raises PropertyChanged once so the monitor still evaluates it.
                if (!SetProperty(ref _Value, value))
                {
                    if (_IsFirstSet)
                    {
                        _IsFirstSet = false;
                        RaisePropertyChanged(nameof(Value));
                    }
                }
            }
        }

        protected override void OnChangeCallBack(HideBehaviorUnfilteredEventArgs<TValue> e)
        {
            if (_IdName != e.PropertyName) return;
            Value = e.Value;
        }
    }
}
