/*
 * A named source of a hidden flag that raises IsHiddenChanged with the new value and receives its
 * event aggregator after construction.
 */
namespace Belrador.Common.Modules.HideBehavior
{
    using System;
    using Prism.Events;

    public interface IHideBehaviorMonitor : IDisposable
    {
        string Name { get; }
        
        bool IsHidden { get; }

        event EventHandler<bool> IsHiddenChanged;

        void SetEventAggregator(IEventAggregator eventAggregator);
    }
}
