/*
 * Public entry point for aggregate monitors, whose class is internal; the name-only and
 * name-and-behavior overloads give an aggregate with no children, to be filled through
 * AddHideBehaviorMonitor.
 */
using System.Collections.Generic;

namespace Belrador.Common.Modules.HideBehavior
{
    public static class IAggregateHideBehaviorMonitorFactory
    {
        public static IAggregateHideBehaviorMonitor Create(string name)
        {
            return new AggregateHideBehaviorMonitor(name);
        }

        public static IAggregateHideBehaviorMonitor Create(string name, AggregateHideBehavior aggregateHideBehavior,
            IEnumerable<IHideBehaviorMonitor> hideBehaviorMonitors)
        {
            return new AggregateHideBehaviorMonitor(name, aggregateHideBehavior, hideBehaviorMonitors);
        }

        public static IAggregateHideBehaviorMonitor Create(string name,AggregateHideBehavior aggregateHideBehavior)
        {
            return new AggregateHideBehaviorMonitor(name, aggregateHideBehavior);
        }
    }

}
