using System;
using Belrador.Common;

namespace Belrador.Common.Functions
{
    /// <summary>
    /// Text.
    /// </summary>
    public static class Text
    {
        /// <summary>
        /// Truncate the string to a given max length.
        /// </summary>
        /// <returns>The value truncated.</returns>
        /// <param name="value">Value.</param>
        /// <param name="maxLength">Max length.</param>
        public static string Truncate(string value, int maxLength)
		{
			if (string.IsNullOrEmpty(value)) return value;

			// A maxLength larger than the string keeps the whole string; a negative maxLength
			// makes Substring throw.
			return value.Substring(0, Math.Min(value.Length, maxLength));;
		}
	}
}
