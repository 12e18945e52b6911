/*
 * Holds the latest value and reports changes through PropertyChanged; it is also disposable.
 */
namespace Belrador.Common.Modules.HideBehavior
{
    using System;
    using System.ComponentModel;

    public interface IHideBehaviorSubscriber<TValue> : INotifyPropertyChanged, IDisposable
    {
        TValue Value { get; }
    }
}
