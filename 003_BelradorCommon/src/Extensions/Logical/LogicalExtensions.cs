using Belrador.Common;
using static Belrador.Common.Functions.Logical;
using Belrador.Common.Functions.Mathematics;

namespace Belrador.Common.Extensions.Logical
{
    /// <summary>
    /// Logical extensions.
    /// </summary>
    public static class LogicalExtensions
    {
        /// <summary>
        /// Isbetweens the inclusive.
        /// </summary>
        /// <returns><c>true</c>, if between inclusive was ised, <c>false</c> otherwise.</returns>
        /// <param name="item">Item.</param>
        /// <param name="min">Minimum value.</param>
        /// <param name="max">Maximum value.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        public static bool IsBetweenInclusive<T>(this T item, T min, T max)
        {
            // Bounds are compared with Comparer<T>.Default, so T must be comparable, and min is
            // expected to be no greater than max.
            return Functions.Logical.IsBetweenInclusive<T>(item, min, max);
        }

        /// <summary>
        /// Isbetweens the exclusive.
        /// </summary>
        /// <returns><c>true</c>, if between exclusive was ised, <c>false</c> otherwise.</returns>
        /// <param name="item">Item.</param>
        /// <param name="min">Minimum value.</param>
        /// <param name="max">Maximum value.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        public static bool IsBetweenExclusive<T>(this T item, T min, T max)
        {
            return Functions.Logical.IsBetweenExclusive<T>(item, min, max);
        }

        /// <summary>
        /// Isoutsides the inclusive.
        /// </summary>
        /// <returns><c>true</c>, if outside inclusive was ised, <c>false</c> otherwise.</returns>
        /// <param name="item">Item.</param>
        /// <param name="min">Minimum value.</param>
        /// <param name="max">Maximum value.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        public static bool IsOutsideInclusive<T>(this T item, T min, T max)
        {
            return Functions.Logical.IsOutsideInclusive<T>(item, min, max);
        }

        /// <summary>
        /// Isoutsides the exclusive.
        /// </summary>
        /// <returns><c>true</c>, if outside exclusive was ised, <c>false</c> otherwise.</returns>
        /// <param name="item">Item.</param>
        /// <param name="min">Minimum value.</param>
        /// <param name="max">Maximum value.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        public static bool IsOutsideExclusive<T>(this T item, T min, T max)
        {
            return Functions.Logical.IsOutsideExclusive<T>(item, min, max);
        }

        /// <summary>
        /// Invert the specified boolean.
        /// </summary>
        /// <returns>The invert.</returns>
        /// <param name="item">Item to invert.</param>
        public static bool Invert(this bool item)
        {
            return Functions.Logical.Invert(item);
        }

		/// <summary>
		/// Tolerance for values with values.
		/// </summary>
		/// <returns>The within tolerance.</returns>
		/// <param name="item">Item.</param>
		/// <param name="value">Value.</param>
		/// <param name="plusOrMinus">Plus or minus.</param>
		public static bool IsValueWithinRange(this double item, double value, double plusOrMinus)
		{
            // Builds a window of item plus or minus the tolerance and tests value against it with
            // inclusive ends; for example 10.0 with 0.5 accepts 9.5 through 10.5.
            var range = new Range();
            range.SetMax(item + plusOrMinus);
            range.SetMin(item - plusOrMinus);
            return range.ContainsValue(value, true);
		}
    }
}
