/*
 * Extends the single-value event description with a second value type and a delegate that raises
 * the event with two values, keeping the single-value delegate in the base.
 */
namespace Brivabex.Infrastructure.Utils
{
    using System;
    using Belrador.MVVM.Events;
    using Prism.Events;

    /// <summary>
    /// The event argument constraint still names only TValue1, and TValue2 carries no constraint.
    /// </summary>
    public sealed class EventInfo<TEvent, TEventArgs, TValue1, TValue2> : EventInfo<TEvent, TEventArgs, TValue1>
        where TEvent : PubSubEvent<TEventArgs>, new()
        where TEventArgs : GenericChangedEventArgs<TValue1>, new()
    {
        #region Fields

        private string _Value2Name = typeof(TValue2).Name;
        private Type _Value2Type = typeof(TValue2);

        #endregion

        #region Constructors

        public EventInfo(Action<EventAggregator, TValue1, string, object> raiseSingleValueEventMethod, Action<EventAggregator, TValue1, TValue2, string, object> raiseTwoValueEventMethod) : base(raiseSingleValueEventMethod)
        {
            // The base keeps the single-value delegate, so both raise paths remain available on
            // one object.
            this.RaiseTwoValueEventMethod = raiseTwoValueEventMethod;
        }

        #endregion

        #region Properties

        public string Value2Name
        {
            get { return this._Value2Name; }
        }

        public Type Value2Type
        {
            get { return this._Value2Type; }
        }

        public Action<EventAggregator, TValue1, TValue2, string, object> RaiseTwoValueEventMethod { get; private set; }

        #endregion
    }
}
