/*
 * Typed method item that names its method type and lists its view items, each carrying the same
 * two type arguments.
 */
namespace Belrador.Common.Modules.Method.Item
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using Belrador.Common.Modules.Method.ViewItem;

    public interface IMethodItem<TMethodType, TViewType> : IMethodItem, INotifyPropertyChanged
    {
        TMethodType MethodType { get; }

        IEnumerable<IMethodViewItem<TMethodType, TViewType>> Views { get; }
    }
}
