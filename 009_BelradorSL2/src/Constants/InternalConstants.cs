namespace Belrador.SL2.Constants
{
    /// <summary>
    /// Buffer sizes are bytes, so they can never exceed 255.
    /// </summary>
    internal static class InternalConstants
    {
        #region Constant(s)

        /// <summary>
        /// The size of I/Port input data
        /// </summary>
        internal const byte SL2_INPUT_BUFFER_SIZE = 32;
        /// <summary>
        /// The size of I/Port output data
        /// </summary>
        internal const byte SL2_OUTPUT_BUFFER_SIZE = 16;

        #endregion Constant(s)
    }
}
