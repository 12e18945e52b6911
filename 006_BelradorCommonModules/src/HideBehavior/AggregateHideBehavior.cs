namespace Belrador.Common.Modules.HideBehavior
{
    /// <summary>
    /// Says how a monitor that watches several hide behaviors combines their results.
    /// </summary>
    public enum AggregateHideBehavior
    {
        /// <summary>
        /// No combining rule is selected.
        /// </summary>
        None,
        
        /// <summary>
        /// Item will be hidden if any IHideBehaviors it is monitoring are true
        /// </summary>
        IfAnyTrueHide,

        /// <summary>
        /// Item will be hidden if all of the IHideBehaviors it is monitoring are true
        /// </summary>
        IfAllTrueHide,
    }
}
