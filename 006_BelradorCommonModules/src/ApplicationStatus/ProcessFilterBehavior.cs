namespace Belrador.Common.Modules.ApplicationStatus
{
    /// <summary>
    /// Says whether a filter keeps the events that match it or the events that do not.
    /// </summary>
    public enum ProcessFilterBehavior
    {
        /// <summary>
        /// No filtering behavior is selected.
        /// </summary>
        None,

        /// <summary>
        /// Captures all process events that fail to match the filter criteria
        /// </summary>
        RejectMatch,

        /// <summary>
        /// Captures all process events that match the filter criteria
        /// </summary>
        AcceptMatch,
    }
}
