namespace Belrador.Common.Modules.HideBehavior.Filtered
{
    /// <summary>
    /// A hide behavior with a filter added. 
    /// This allows the user to specify a filter predicate of when to show or hide.
    /// <example>
    /// For example, some states Like injector states have multiple inject states that are used over the course of an analysis.
    /// These inject states are specific to different functions of the UPLC, and are specific to the configuration they're in when the analysis starts.
    /// We may want to show/hide an item when any of the unique inject states are in effect. Using an array of specific inject states doesn't help in this
    /// case because the specific inject states are configuration-dependent, so to solve this we could filter the injector
    /// states by inject state (in this example) and will either show or hide if the injector state is not an inject state
    /// </example>
    /// </summary>
    public interface IHideBehaviorFilteredParameters<TIds, TFilter> : IHideBehaviorParameters<TIds>
    {
        /// <summary>
        /// Filter used in place of a fixed id list when HideBehaviorType is Filtered.
        /// </summary>
        TFilter IdFilter { get; }
    }
}
