/*
 * Sending side for unfiltered hide events under one id name; SetValue stores the value and passes
 * it to RaiseOnPropertyChanged from the base class.
 */
using Belrador.MVVM.Events;
using Belrador.MVVM.Models.Base;
using Prism.Events;
using System.Runtime.CompilerServices;

namespace Belrador.Common.Modules.HideBehavior.Unfiltered
{
    public sealed class HideBehaviorUnfilteredPublisher<TValue>: GenericPubBindableBase<HideBehaviorUnfilteredEvent<TValue>,
        HideBehaviorUnfilteredEventArgs<TValue>, TValue>
    {
        private string _IdName;
        private TValue _Value;

        public HideBehaviorUnfilteredPublisher(IEventAggregator eventAggregator, string idName) : base(eventAggregator)
        {
            _IdName = idName;
        }

        public TValue Value => _Value;

        public void SetValue(TValue value)
        {
            _Value = value;
            RaiseOnPropertyChanged(value);
        }

        protected override HideBehaviorUnfilteredEventArgs<TValue> CreateEventArgs(TValue value, 
            [CallerMemberName] string propertyName = null, object sender = null)
        {
            // The stored id name replaces the propertyName argument and no sender is passed, so
            // subscribers match on the id name alone.
            return new HideBehaviorUnfilteredEventArgs<TValue>(value, _IdName);
        }
    }
}
