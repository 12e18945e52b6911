/*
 * Base for a board component identified by key, name and board number that publishes value changes
 * through the event aggregator base. Equality and ToString both rest on Name and BoardNumber, so
 * renaming through SetName changes both.
 */
using Belrador.MVVM.Events;
using Belrador.MVVM.Models.Base;
using Prism.Events;
using System;
using System.Diagnostics;

namespace Belrador.SL2.Models.Base
{
    [DebuggerStepThrough]
    internal abstract class ComponentBase<TEvent, TEventArgs, TValue> : GenericPubBindableBase<TEvent, TEventArgs, TValue>, IEquatable<ComponentBase<TEvent, TEventArgs, TValue>>, IComponentBase where TEvent : PubSubEvent<TEventArgs>, new() where TEventArgs : GenericChangedEventArgs<TValue>, IPropertyChangedEventArgs, new()
    {
        /// <summary>
        /// Passes a null aggregator; Key and Name stay null and BoardNumber 0.
        /// </summary>
        public ComponentBase() : base( null )
        {
        }

        public ComponentBase(IEventAggregator eventAggregator, byte boardNumber, string key, string name) : base(eventAggregator)
        {
            Key = key;
            Name = name;
            BoardNumber = boardNumber;
        }

        public byte BoardNumber { get; }
        public string Key { get; }
        public string Name { get; private set; }

        public virtual bool Equals(ComponentBase<TEvent, TEventArgs, TValue> other)
        {
            // Key is ignored, so two components with the same name on the same board are equal
            // even with different keys.
            if (this.Name == other.Name && this.BoardNumber == other.BoardNumber)
                return true;
            return false;
        }

        public override string ToString()
        {
            // For example, board 2 with name Heater gives "2 Heater".
            return $"{ this.BoardNumber.ToString()} {this.Name}";
        }

        internal void SetName(string name)
        {
            Name = name;
        }
    }
}
