// Files import both System and UtilsLite and write plain `Range.Create(...)`: this alias makes `Range` mean UtilsLite's
// (an alias wins over the types that `using System;` imports), so System.Range does not make it ambiguous.
global using Range = UtilsLite.Range;

namespace UtilsLite
{
    using System;

    /// <summary>A closed interval [LowerBound, UpperBound]: both bounds are inside.</summary>
    public class Range<T> where T : IComparable<T>
    {
        public Range(T lowerBound, T upperBound)
        {
            LowerBound = lowerBound;
            UpperBound = upperBound;
        }

        public T LowerBound { get; }

        public T UpperBound { get; }

        public bool Contains(T value)
        {
            return LowerBound.CompareTo(value) <= 0 && value.CompareTo(UpperBound) <= 0;
        }

        /// <summary>The common part of the two ranges (its lower bound is above its upper one when they do not meet).</summary>
        public Range<T> Intersect(Range<T> other)
        {
            var lower = LowerBound.CompareTo(other.LowerBound) >= 0 ? LowerBound : other.LowerBound;
            var upper = UpperBound.CompareTo(other.UpperBound) <= 0 ? UpperBound : other.UpperBound;
            return new Range<T>(lower, upper);
        }
    }

    public static class Range
    {
        public static Range<T> Create<T>(T lowerBound, T upperBound) where T : IComparable<T>
        {
            return new Range<T>(lowerBound, upperBound);
        }
    }
}
