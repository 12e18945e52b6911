using System;

namespace Belrador.Common.Utils
{
    /// <summary>
    /// Provides a stopwatch for data collection.
    /// This class cannot be inherited.
    /// </summary>
    public sealed class BelradorStopwatch
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BelradorStopwatch"/> class.
        /// </summary>
        public BelradorStopwatch()
        {
            // Starts in the idle state with neither timestamp set, so Elapsed is zero until Start
            // is called.
            Reset();
        }

        /// <summary>
        /// Gets the start time.
        /// </summary>
        public DateTimeOffset? StartTime { get; private set; }

        /// <summary>
        /// Gets the stop time.
        /// </summary>
        public DateTimeOffset? StopTime { get; private set; }

        /// <summary>
        /// Gets the time span between the start and end time.
        /// </summary>
        /// <value>
        /// The elapsed.
        /// </value>
        public TimeSpan Elapsed
        {
            get
            {
                // With no start time both sides fall back to the current time, giving roughly
                // zero. After Stop the span is frozen at StopTime minus StartTime. All times are
                // in UTC, so local clock changes do not affect the result.
                return (IsRunning
                    ? DateTimeOffset.UtcNow.Subtract(StartTime ?? DateTimeOffset.UtcNow)
                    : (StopTime ?? DateTimeOffset.UtcNow).Subtract(StartTime ?? DateTimeOffset.UtcNow));
            }
        }

        /// <summary>
        /// Restarts the stopwatch if it is not already running.
        /// </summary>
        public void RestartIfNotRunning()
        {
            if (!IsRunning) Restart();
        }

        /// <summary>
        /// Starts the stopwatch if it is not already running.
        /// </summary>
        public void StartIfNotRunning()
        {
            if (!IsRunning) Start();
        }

        /// <summary>
        /// Determines whether the stopwatch is running.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is running; otherwise, <c>false</c>.
        /// </value>
        public bool IsRunning
        {
            get
            {
                // Running means started and not yet stopped. Calling Stop before Start sets only
                // StopTime, which still counts as not running.
                return StartTime.HasValue && !StopTime.HasValue;
            }
        }

        /// <summary>
        /// Resets the stopwatch.
        /// </summary>
        public void Reset()
        {
            StartTime = null;
            StopTime = null;
        }

        /// <summary>
        /// Restarts the stopwatch.
        /// </summary>
        public void Restart()
        {
            Reset();
            // Reset is redundant here because Start also clears StopTime, but the order keeps
            // Restart equivalent to a fresh instance followed by Start.
            Start();
        }

        /// <summary>
        /// Starts the stopwatch.
        /// </summary>
        public void Start()
        {
            // Start always overwrites StartTime, even while running, which discards the elapsed
            // time so far. Use StartIfNotRunning to keep it.
            StartTime = DateTimeOffset.UtcNow;
            StopTime = null;
        }

        /// <summary>
        /// Stops the stopwatch.
        /// </summary>
        public void Stop()
        {
            // Calling Stop again moves StopTime later, which lengthens the frozen Elapsed value.
            StopTime = DateTimeOffset.UtcNow;
        }
    }
}
