/*
 * A hide monitor built from other monitors, with an AggregateHideBehavior rule that names how
 * their hidden states combine.
 */
namespace Belrador.Common.Modules.HideBehavior
{
    using System;

    public interface IAggregateHideBehaviorMonitor : IHideBehaviorMonitor, IDisposable
    {
        void SetAggregateHideBehavior(AggregateHideBehavior value);

        void AddHideBehaviorMonitor(IHideBehaviorMonitor value);
    }
}
