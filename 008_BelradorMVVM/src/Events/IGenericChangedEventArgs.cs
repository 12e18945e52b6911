/*
 * Contracts for change-event arguments that add the sender and a typed value, and optionally a
 * typed filter, to a property name.
 */
namespace Belrador.MVVM.Events
{
    public interface IGenericChangedEventArgs<TValue> : IPropertyChangedEventArgs
    {
        object Sender { get; }
        TValue Value { get; }
    }

    public interface IGenericChangedEventArgs<TValue, TFilter> : IPropertyChangedEventArgs
    {
        object Sender { get; }
        TValue Value { get; }
        TFilter Filter { get; }
    }
}
