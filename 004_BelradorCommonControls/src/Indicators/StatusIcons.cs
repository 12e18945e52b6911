namespace Belrador.Common.Controls.Indicators
{
    /// <summary>
    /// Contains necessary constants for different Status Icons.
    /// </summary>
    public enum StatusIcons
    {
        /// <summary>
        /// Not defined.
        /// </summary>
        None = 0,

        /// <summary>
        /// Used for pending functions.
        /// </summary>
        Pending = 1,

        /// <summary>
        /// Used for active functions.
        /// </summary>
        Active = 2,

        /// <summary>
        /// Used when function is completed.
        /// </summary>
        Complete = 3,

        /// <summary>
        /// Used when some caution is needed.
        /// </summary>
        Warning = 4,

        /// <summary>
        /// Used when an error occurred.
        /// </summary>
        Error = 5
    }
}
