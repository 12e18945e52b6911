namespace Belrador.SL2.Interfaces
{
    /// <summary>
    /// Interface <see cref="ICanPublishEvents" /> declares the markup for a class that
    /// controls publishing of events at runtime.
    /// </summary>
    public interface ICanPublishEvents
    {
        #region Property Block
        /// <summary>
        /// Gets the CanPublishEvents flag
        /// </summary>
        bool CanPublishEvents { get; }
        #endregion

        #region Method Block
        /// <summary>
        /// Sets the CanPublishEvents flag to the value specified by value
        /// </summary>
        /// <param name="value">true to enable events, false to disable</param>
        void SetCanPublishEvents(bool value);
        #endregion
    }
}
