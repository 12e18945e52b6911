using Belrador.MVVM.Events;

namespace Belrador.SLX.Events.Base
{
    /// <summary>
    /// A change of one Unicard component: its value, the board it sits on and, as PropertyName,
    /// the name the board's map gives it.
    /// </summary>
    public interface IComponentEventArgs<T> : IGenericChangedEventArgs<T>
    {
        byte BoardNumber { get; }
    }
}
