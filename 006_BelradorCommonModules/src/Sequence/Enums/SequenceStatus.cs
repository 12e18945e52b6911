namespace Belrador.Common.Modules.Sequence.Enums
{
    /// <summary>
    /// Sequence Status enum.
    /// This value is used to determine the text color.
    /// Grey    - Queued
    /// Yellow  - Running
    /// Orange  - Preheating
    /// Pink    - Repeat
    /// Green   - Completed/Finished
    /// Gold    - Inject Too Soon
    /// Red     - Errored/Interrupted
    /// White   - Skipped
    /// </summary>
    public enum SequenceStatus
    {
        /// <summary>
        /// Completed is 0, the default value, so an uninitialized status reads as Completed.
        /// Explicit numbers keep each value fixed if members are reordered.
        /// </summary>
        Completed = 0,
        
        /// <summary>
        /// The current sample run was canceled. Either from the
        /// end user or an error condition.
        /// </summary>
        Canceled = 25,

        /// <summary>
        /// Running, PreHeating and Repeat are 50 to 52, grouped together by value.
        /// </summary>
        Running = 50,
        PreHeating = 51,
        Repeat = 52,

        /// <summary>
        /// The Sequence entry has not been run
        /// </summary>
        Queue = 75,

        /// <summary>
        /// The spelling is part of the member name, so renaming it breaks every caller.
        /// </summary>
        Equlibrating = 80,

        /// <summary>
        /// The NuGenesis run hasn't finished and we are waiting
        /// for it to complete before this history item is finished
        /// </summary>
        Cycling = 85,

        /// <summary>
        /// The gaps between values leave room to add new statuses without renumbering.
        /// </summary>
        Error = 100,
        Blank = 125,
        Skipped = 150,
        Extracting = 155,

        Moving = 160,

        Finishing = 165,
        Paused = 170,
        SampleInOven = 175,
        Warning = 180,
        Retry = 185,
        StopPending = 190,
        Archived = 195,
        Excluded = 200,
        Pending = 205,
        Success = 210,
        None = 215
    }
}
