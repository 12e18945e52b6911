using Belrador.Common.Functions.Formats.Numerics;

namespace Belrador.Common.Extensions.Format
{
    /// <summary>
    /// Format extensions.
    /// </summary>
    public static class FormatExtensions
    {
        /// <summary>
        /// Limits to byte.
        /// </summary>
        /// <returns>The byte value truncated to a max of 255.</returns>
        /// <param name="value">Value.</param>
        public static byte LimitToByte(this int value)
        {
            // Rounding and clamping rules come from Bytes.LimitToByte; this only exposes them as
            // an extension.
            return Bytes.LimitToByte(value);
        }

        /// <summary>
        /// Truncates a double to a byte.
        /// </summary>
        /// <returns>The byte value truncated to a max of 255.</returns>
        /// <param name="value">Value.</param>
        public static byte LimitToByte(this double value)
        {           
            return Bytes.LimitToByte(value);
        }

        /// <summary>
        /// Truncates a byte to a subset of byte.
        /// </summary>
        /// <returns>The byte value truncated to a max of 255.</returns>
        /// <param name="value">Value.</param>
        public static byte LimitToByte(this byte value)
        {
            return Bytes.LimitToByte(value);
        }
    }
}
