using System;
using System.Runtime.CompilerServices;

namespace Belrador.MVVM.Events
{
    public abstract class GenericChangedEventArgs<TValue, TFilter> : PropertyChangedEventArgs, IGenericChangedEventArgs<TValue, TFilter>
    {
        public GenericChangedEventArgs()
            : base()
        {

        }

        public GenericChangedEventArgs([CallerMemberName]String propertyName = null)
            : this(default(TValue), default(TFilter), propertyName)
        {
        }

        public GenericChangedEventArgs(TValue value, TFilter filter, [CallerMemberName]String propertyName = null)
            : this(value, filter, propertyName, null)
        {

        }
        
        /// <summary>
        /// A call with only a string argument matches more than one of these overloads and fails to
        /// compile; pass a named argument to choose one.
        /// </summary>
        public GenericChangedEventArgs([CallerMemberName]String propertyName = null, object sender = null)
            : this(default(TValue), default(TFilter), propertyName, sender)
        {

        }
        public GenericChangedEventArgs(TValue value, TFilter filter, [CallerMemberName]String propertyName = null, object sender = null)
            : base(propertyName)
        {
            this.Sender = sender;
            this.Value = value;
            this.Filter = filter;
        }

        /// <summary>
        /// Can be returned to allow subscribers a direct access to the raising object.
        /// </summary>
        public virtual object Sender { get; private set; }

        /// <summary>
        /// The value of the changed property.
        /// </summary>
        public virtual TValue Value { get; private set; }

        /// <summary>
        /// An extra filter used to refine event routing.
        /// </summary>
        public virtual TFilter Filter { get; private set; }

        public override string ToString()
        {
            // A null Value or Filter, for example the default value of a reference type,
            // is written as empty text.
            return String.Format("Value: {0} - Filter: {1}", this.Value, this.Filter);
        }
    }
}
