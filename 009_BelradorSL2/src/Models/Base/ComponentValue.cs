/*
 * Stores one typed value for a component and raises property-change notifications when it changes.
 * Once enabled, it also publishes a TEvent carrying the value, board, name and key. SetValue and
 * Refresh both go through PublishEvent, which does nothing until SetCanPublishEvents(true) is
 * called.
 */
using Belrador.MVVM.Events;
using Belrador.MVVM.Models;
using Belrador.SL2.Interfaces;
using Prism.Events;
using System;

namespace Belrador.SL2.Models.Base
{
    internal abstract class ComponentValue<TEvent, TEventArgs, TValue> : ComponentBase<TEvent, TEventArgs, TValue>, IEquatable<ComponentValue<TEvent, TEventArgs, TValue>>, IRefreshable, ICanPublishEvents, IComponentSetValue<TValue> where TEvent : PubSubEvent<TEventArgs>, new() where TEventArgs : GenericChangedEventArgs<TValue>, IPropertyChangedEventArgs, new()
    {
        TValue _Value;

        public ComponentValue()
        {
        }

        public ComponentValue(IEventAggregator eventAggregator, byte boardNumber, string key, string name) : base(eventAggregator, boardNumber, key, name)
        {
        }

        /// <summary>
        /// False until set, so values written during construction are not published.
        /// </summary>
        public virtual bool CanPublishEvents { get; private set; }

        public virtual TValue Value => _Value;

        public virtual bool Equals(ComponentValue<TEvent, TEventArgs, TValue> other)
        {
            if (Name == other.Name && this.BoardNumber == other.BoardNumber && Value.Equals(other.Value))
                return true;
            return false;
        }

        /// <summary>
        /// Republishes the current value even when it has not changed.
        /// </summary>
        public virtual void Refresh()
        {
            PublishEvent(Value);
        }

        public virtual void SetCanPublishEvents(bool value)
        {
            CanPublishEvents = value;
        }

        public virtual bool SetValue(TValue value)
        {
            // Notifies with Name as the property name first, then with Value. It publishes only
            // when SetProperty reports a change; setting the same value returns false.
            if (SetProperty(ref _Value, value, Name))
            {
                RaisePropertyChanged(nameof(Value));
                PublishEvent(value);
                return true;
            }
            return false;
        }

        private void PublishEvent(TValue value)
        {
            if (!CanPublishEvents)
                return;
            object[] parameters = new object[] { value, BoardNumber, Name, Key };
            // TEventArgs needs a public constructor taking value, board number, name and key in
            // this order, otherwise Activator.CreateInstance throws.
            var args = (TEventArgs)Activator.CreateInstance(typeof(TEventArgs), parameters);
            RaiseEvent(args);
        }
    }
}
