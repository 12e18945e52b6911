/*
 * Bundles a Prism event type, its argument type and its value type, with their names, together
 * with a delegate that raises the event for a single value. The type data comes from the generic
 * arguments when the object is built, so only the delegate varies between instances of the same
 * closed type.
 */
namespace Brivabex.Infrastructure.Utils
{
    using System;
    using Belrador.MVVM.Events;
    using Prism.Events;

    public class EventInfo<TEvent, TEventArgs, TValue1>
        where TEvent : PubSubEvent<TEventArgs>, new()
        where TEventArgs : GenericChangedEventArgs<TValue1>, new()
    {
        #region Fields

        /// <summary>
        /// Each name is the simple type name from Type.Name, without the namespace.
        /// </summary>
        private string _EventName = typeof(TEvent).Name;
        private Type _EventType = typeof(TEvent);
        private string _EventArgsName = typeof(TEventArgs).Name;
        private Type _EventArgsType = typeof(TEventArgs);
        private string _Value1Name = typeof(TValue1).Name;
        private Type _Value1Type = typeof(TValue1);

        #endregion

        #region Constructors

        public EventInfo(Action<EventAggregator, TValue1, string, object> raiseSingleValueEventMethod)
        {
            // The delegate is stored as given, and a null delegate is not rejected.
            this.RaiseSingleValueEventMethod = raiseSingleValueEventMethod;
        }

        #endregion

        #region Properties

        public string EventName
        {
            get { return this._EventName; }
        }

        public Type EventType
        {
            get { return this._EventType; }
        }

        public string EventArgsName
        {
            get { return this._EventArgsName; }
        }

        public Type EventArgsType
        {
            get { return this._EventArgsType; }
        }

        public string Value1Name
        {
            get { return this._Value1Name; }
        }

        public Type Value1Type
        {
            get { return this._Value1Type; }
        }

        public Action<EventAggregator, TValue1, string, object> RaiseSingleValueEventMethod { get; private set; }

        #endregion
    }
}
