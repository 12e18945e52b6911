using System.Runtime.CompilerServices;
using Belrador.MVVM.Events;

namespace Belrador.SLX.Events.Base
{
    /// <summary>
    /// Base of the component event args. The components build them through Activator with
    /// (value, board number, name, key), so every derived type keeps that constructor.
    /// </summary>
    public abstract class ComponentEventArgs<T> : GenericChangedEventArgs<T>, IComponentEventArgs<T>
    {
        public ComponentEventArgs()
        {
        }

        public ComponentEventArgs(T value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, propertyName, sender)
        {
            BoardNumber = boardNumber;
        }

        public byte BoardNumber { get; }
    }
}
