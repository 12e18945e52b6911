/*
 * Exposes the GC type and implements INotifyPropertyChanged, so bindings can observe the
 * configuration.
 */
using Belrador.Common.Enums;
using System.ComponentModel;

namespace Belrador.SL2.Interfaces
{
    public interface IGCConfiguration : INotifyPropertyChanged
    {
        #region Property Block
        GCType GCType { get; }
        #endregion
    }
}
