/*
 * Contract for event arguments that name the property that changed.
 */
namespace Belrador.MVVM.Events
{
    public interface IPropertyChangedEventArgs
    {
        string PropertyName { get; }
    }
}
