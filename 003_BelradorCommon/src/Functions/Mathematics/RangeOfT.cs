/*
 * Interval between Min and Max of any comparable type, with checks for containing a value or a
 * range and for lying inside another range. A range counts as valid only when Min does not exceed
 * Max, and the range tests return false when either side is invalid.
 */
using System;

namespace Belrador.Common.Functions.Mathematics
{
    public class Range<T> where T : IComparable<T>
    {
        private T _Max;

        private T _Min;

        /// <summary>
        /// Leaves both bounds at default(T), for example 0 and 0 for double.
        /// </summary>
        public Range()
        {
        }

        public Range(T min, T max)
        {
            // Bounds are stored as given, with no ordering check, so an inverted range can exist
            // and is reported by IsValid.
            Max = max;
            Min = min;
        }

        public virtual T Max
        {
            get => _Max;

            protected set
            {
                _Max = value;
            }
        }

        public virtual T Min
        {
            get => _Min;

            protected set
            {
                _Min = value;
            }
        }

        public bool ContainsRange(Range<T> range, bool isInclusive)
        {
            // Checks that this range holds the argument; IsInsideRange below checks the reverse
            // direction with the same steps.
            return IsValid() && (range.IsValid() && (ContainsValue(range.Min, isInclusive) && ContainsValue(range.Max, isInclusive)));
        }

        public bool ContainsValue(T value, bool isInclusive)
        {
            return isInclusive ? Logical.IsBetweenInclusive(value, Min, Max) : Logical.IsBetweenExclusive(value, Min, Max);
        }

        public bool IsInsideRange(Range<T> range, bool isInclusive)
        {
            return IsValid() && (range.IsValid() && (range.ContainsValue(Min, isInclusive) && range.ContainsValue(Max, isInclusive)));
        }

        public bool IsValid()
        {
            return Min.CompareTo(Max) <= 0;
        }

        public virtual void SetMax(T value)
        {
            Max = value;
        }

        public virtual void SetMin(T value)
        {
            Min = value;
        }

        public override string ToString()
        {
            return string.Format("[{0} - {1}]", Min, Max);
        }
    }
}
