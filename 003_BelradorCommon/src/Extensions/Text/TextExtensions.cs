using Belrador.Common;
using Belrador.Common.Functions;

namespace Belrador.Common.Extensions.Text
{
    /// <summary>
    /// Text extensions.
    /// </summary>
    public static class TextExtensions
    {
        /// <summary>
        /// Truncate the string to a given max length.
        /// </summary>
        /// <returns>The value truncated.</returns>
        /// <param name="value">Value.</param>
        /// <param name="maxLength">Max length.</param>
        public static string Truncate(this string value, int maxLength)
		{
            // Null or empty input is returned unchanged, and a string no longer than maxLength
            // comes back as is.
            return Functions.Text.Truncate(value, maxLength);
		}
	}
}
