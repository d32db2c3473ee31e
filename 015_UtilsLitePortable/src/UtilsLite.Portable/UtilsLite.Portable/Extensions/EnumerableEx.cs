/*
 * Extension helpers over sequences and lists: emptiness tests, conversions that copy or wrap
 * items, chunking and padding, joining to text, and in-place list actions. Split and Enumerate are
 * iterators, so their bodies run only when the result is enumerated.
 */
namespace UtilsLite.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static class EnumerableEx
    {
        #region Tests

        public static bool IsNullOrEmpty<T>(this IEnumerable<T> self)
        {
            // Any() reads at most one item, not the whole sequence.
            return self == null || !self.Any();
        }

        public static bool IsEmpty<T>(this IEnumerable<T> self)
        {
            // Unlike IsNullOrEmpty, a null sequence throws here.
            return !self.Any();
        }

        /// <summary>Index of the first item that matches, or -1.</summary>
        public static int IndexOf<T>(this IEnumerable<T> self, Func<T, bool> predicate)
        {
            int index = 0;
            foreach (var item in self)
            {
                if (predicate(item))
                    return index;
                index++;
            }
            return -1;
        }

        #endregion

        #region Conversion

        public static IEnumerable<T> EmptyIfNull<T>(this IEnumerable<T> self)
        {
            return self ?? Enumerable.Empty<T>();
        }

        /// <summary>The item as a sequence of one.</summary>
        public static IEnumerable<T> Enumerate<T>(this T self)
        {
            yield return self;
        }

        public static T[] AsArray<T>(this IEnumerable<T> self)
        {
            // An array input comes back as the same instance, so writes to the result reach the
            // caller's array; anything else is copied.
            return self as T[] ?? self.ToArray();
        }

        /// <summary>Consecutive chunks of <paramref name="size"/> items (the last one may be shorter), each a new list.</summary>
        public static IEnumerable<IList<T>> Split<T>(this IEnumerable<T> self, int size)
        {
            var chunk = new List<T>(size);
            foreach (var item in self)
            {
                chunk.Add(item);
                if (chunk.Count == size)
                {
                    // A fresh list is made after each yield, so chunks already handed out do not
                    // change later. Example: five items with size 2 give [a,b], [c,d], [e].
                    yield return chunk;
                    chunk = new List<T>(size);
                }
            }
            if (chunk.Count > 0)
                yield return chunk;
        }

        /// <summary>A new list of the items followed by <paramref name="padding"/> up to <paramref name="length"/> items.</summary>
        public static IList<T> PadRight<T>(this IEnumerable<T> self, int length, T padding)
        {
            var list = new List<T>(self);
            // A sequence already longer than length is kept whole, not cut.
            while (list.Count < length)
            {
                list.Add(padding);
            }
            return list;
        }

        public static ISet<T> ToSet<T>(this IEnumerable<T> self)
        {
            // Duplicates under the default equality comparer collapse to one entry.
            return new HashSet<T>(self);
        }

        /// <summary>Joins the items with <paramref name="separator"/> (default ","), each through <paramref name="toString"/> (default ToString()).</summary>
        public static string ToCommaSeparatedString<T>(this IEnumerable<T> self, string separator = ",", Func<T, string> toString = null)
        {
            // A null item becomes null text, which string.Join writes as an empty string.
            return string.Join(separator, self.Select(toString ?? (x => x?.ToString())));
        }

        #endregion

        #region Actions

        public static void Each<T>(this IEnumerable<T> self, Action<T> action)
        {
            foreach (var item in self)
            {
                action(item);
            }
        }

        /// <summary>
        /// On a variable typed List&lt;T&gt;, the instance method List&lt;T&gt;.AddRange is chosen
        /// over this extension.
        /// </summary>
        public static void AddRange<T>(this IList<T> self, IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                self.Add(item);
            }
        }

        public static void RemoveWhere<T>(this IList<T> self, Func<T, bool> predicate)
        {
            // Walks backwards so each RemoveAt shifts only items already checked.
            for (int i = self.Count - 1; i >= 0; i--)
            {
                if (predicate(self[i]))
                    self.RemoveAt(i);
            }
        }

        #endregion
    }
}
