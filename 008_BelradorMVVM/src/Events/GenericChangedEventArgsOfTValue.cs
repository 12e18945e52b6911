using System;
using System.Runtime.CompilerServices;

namespace Belrador.MVVM.Events
{
    /// <summary>
    /// Needs a (TValue, String, Object) constructor so that GenericPubBindableBase can create it
    /// through Activator.
    /// </summary>
    public abstract class GenericChangedEventArgs<TValue> : PropertyChangedEventArgs, IGenericChangedEventArgs<TValue>
    {
        public GenericChangedEventArgs()
            : base()
        {

        }

        public GenericChangedEventArgs([CallerMemberName]String propertyName = null) : base(propertyName)
        {
        }

        public GenericChangedEventArgs(TValue value, [CallerMemberName]String propertyName = null) : base(propertyName)
        {
            Value = value;
        }

        public GenericChangedEventArgs(TValue value, [CallerMemberName]String propertyName = null, object sender = null) : base(propertyName)
        {
            Sender = sender;
            Value = value;
        }

        public GenericChangedEventArgs([CallerMemberName]String propertyName = null, object sender = null) : base(propertyName)
        {
            Sender = sender;
        }

        /// <summary>
        /// Can be returned to allow subscribers a direct access to the raising object.
        /// </summary>
        public virtual object Sender { get; private set; }

        /// <summary>
        /// The value of the changed property.
        /// </summary>
        public virtual TValue Value { get; private set; }

        public override string ToString()
        {
            // Returns an empty string when Value is null.
            return Value == null ? String.Empty : Value.ToString();
        }
    }
}
