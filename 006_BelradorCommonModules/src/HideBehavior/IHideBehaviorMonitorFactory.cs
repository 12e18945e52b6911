/*
 * Builds hide monitors from an id or id list, a match behavior and a property name, with an
 * optional filter for the filtered event. The property name becomes the parameters' IdName, which
 * subscribers match against the published event's property name. Monitors built here get no event
 * aggregator, so they create no subscriber and never change state until SetEventAggregator is
 * called on them, for example through an aggregate monitor that holds them.
 */
using Belrador.MVVM.Models.Base;
using Prism.Events;
using System.Collections.Generic;

namespace Belrador.Common.Modules.HideBehavior
{
    public static class IHideBehaviorMonitorFactory
    {
        /// <summary>
        /// The single id is wrapped in a one-element read-only list by the parameters factory.
        /// </summary>
        public static IHideBehaviorMonitor CreateSingleValueMonitor<TId>(TId id, IdMatchBehavior idMatchBehavior, string propertyName)
        {
            IHideBehaviorParameters<TId> parameters = IHideBehaviorParametersFactory.Create<TId>(id, idMatchBehavior, propertyName);
            return new HideBehaviorMonitor<TId>(parameters);
        }

        /// <summary>
        /// Returns the aggregate as a plain monitor, so it can be nested inside another aggregate.
        /// </summary>
        public static IHideBehaviorMonitor CreateAggregateHideBehaviorMonitor(string name, AggregateHideBehavior aggregateHideBehavior, 
            IEnumerable<IHideBehaviorMonitor> hideBehaviorMonitors)
        {
            return IAggregateHideBehaviorMonitorFactory.Create(name, aggregateHideBehavior, hideBehaviorMonitors);
        }

        public static IHideBehaviorMonitor CreateMultiValueMonitor<TId>(IEnumerable<TId> ids, 
            IdMatchBehavior idMatchBehavior, string propertyName)
        {
            IHideBehaviorParameters<TId> parameters = IHideBehaviorParametersFactory.Create<TId>(ids, 
                idMatchBehavior, propertyName);
            return new HideBehaviorMonitor<TId>(parameters);
        }

        public static IHideBehaviorMonitor CreateSingleValueMonitor<TId, TFilter>(TId id,
            IdMatchBehavior idMatchBehavior, string propertyName, TFilter filter)
        {
            IHideBehaviorParameters<TId> parameters = IHideBehaviorParametersFactory.Create<TId, TFilter>(id, 
                idMatchBehavior, propertyName, filter);
            return new HideBehaviorMonitor<TId>(parameters);
        }

        public static IHideBehaviorMonitor CreateMultiValueMonitor<TId, TFilter>(IEnumerable<TId> ids,
            IdMatchBehavior idMatchBehavior, string propertyName, TFilter filter)
        {
            IHideBehaviorParameters<TId> parameters = IHideBehaviorParametersFactory.Create<TId, TFilter>(ids,
                idMatchBehavior, propertyName, filter);
            return new HideBehaviorMonitor<TId>(parameters);
        }
    }


}
