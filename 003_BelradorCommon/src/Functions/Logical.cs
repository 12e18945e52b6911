using System.Collections.Generic;
using Belrador.Common;

namespace Belrador.Common.Functions
{
    /// <summary>
    /// Logical parameter check functions.
    /// </summary>
    public static class Logical
    {
        /// <summary>
        /// Is the item between inclusively (e.g. the item can equal the min and max values).
        /// </summary>
        /// <returns><c>true</c>, if between inclusive was ised, <c>false</c> otherwise.</returns>
        /// <param name="item">Item.</param>
        /// <param name="min">Minimum value.</param>
        /// <param name="max">Maximum value.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        public static bool IsBetweenInclusive<T>(T item, T min, T max)
        {
            // Both ends are inclusive; if min is greater than max, no item matches.
            return Comparer<T>.Default.Compare(item, min) >= 0 && Comparer<T>.Default.Compare(item, max) <= 0;
        }

        /// <summary>
        /// Is the item between exclusively (e.g. the item cannot equal the min and max values).
        /// </summary>
        /// <returns><c>true</c>, if between exclusive was ised, <c>false</c> otherwise.</returns>
        /// <param name="item">Item.</param>
        /// <param name="min">Minimum value.</param>
        /// <param name="max">Maximum value.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        public static bool IsBetweenExclusive<T>(T item, T min, T max)
        {
            return Comparer<T>.Default.Compare(item, min) > 0 && Comparer<T>.Default.Compare(item, max) < 0;
        }

        /// <summary>
        /// Is the item outside inclusively (e.g. the item can equal the min and max values).
        /// </summary>
        /// <returns><c>true</c>, if outside inclusive was ised, <c>false</c> otherwise.</returns>
        /// <param name="item">Item.</param>
        /// <param name="min">Minimum value.</param>
        /// <param name="max">Maximum value.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        public static bool IsOutsideInclusive<T>(T item, T min, T max)
        {
            // Hitting a bound counts as outside here, the complement of IsBetweenExclusive.
            return Comparer<T>.Default.Compare(item, min) <= 0 || Comparer<T>.Default.Compare(item, max) >= 0;
        }

        /// <summary>
        /// Is the item outside exclusively (e.g. the item cannot equal the min and max values).
        /// </summary>
        /// <returns><c>true</c>, if outside exclusive was ised, <c>false</c> otherwise.</returns>
        /// <param name="item">Item.</param>
        /// <param name="min">Minimum value.</param>
        /// <param name="max">Maximum value.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        public static bool IsOutsideExclusive<T>(T item, T min, T max)
        {
            // Being on a bound counts as inside, so this is the complement of IsBetweenInclusive.
            return Comparer<T>.Default.Compare(item, min) < 0 || Comparer<T>.Default.Compare(item, max) > 0;
        }

        /// <summary>
        /// Invert the specified boolean.
        /// </summary>
        /// <returns>The invert.</returns>
        /// <param name="item">Item to invert.</param>
        public static bool Invert(bool item)
        {
            if (item)
                return false;

            return true;
        }
    }
}
