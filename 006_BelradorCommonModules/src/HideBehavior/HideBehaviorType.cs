namespace Belrador.Common.Modules.HideBehavior
{
    /// <summary>
    /// Picks how a hide behavior decides on a state: by membership in a fixed set of states, or by
    /// a filter delegate.
    /// </summary>
    public enum HideBehaviorType
    {
        /// <summary>
        /// The criteria is whether the current value of Instrument State is contained within a collection of Instrument States
        /// </summary>
        Unfiltered, 

        /// <summary>
        /// The criteria is whether the filtering of the Instrument State's would not result in an empty collection
        /// The filter is a delegate set during the request for monitoring
        /// <example>
        /// Ex: InjectorState.Defined is Injector, so an example filter could tell the Hide Behavior whether a particular Injector State isn't an idle state by returning true if the state is either
        /// TriggerOne through TriggerFour.
        /// </example>
        /// </summary>
        Filtered,
    }
}
