using System;
using System.Collections.Generic;
using System.Linq;

namespace GrapeCity.Enterprise.Data.Expressions.Tools
{
    /// <summary>
    /// Sequence helpers of the data regions.
    /// </summary>
    internal static class EnumerableExtensions
    {
        /// <summary>Projects each element with the element after it (default for the last one).</summary>
        public static IEnumerable<TResult> SelectWithNext<T, TResult>(this IEnumerable<T> source, Func<T, T, TResult> selector)
        {
            using (var e = source.GetEnumerator())
            {
                if (!e.MoveNext())
                    yield break;
                var current = e.Current;
                while (e.MoveNext())
                {
                    yield return selector(current, e.Current);
                    current = e.Current;
                }
                yield return selector(current, default(T));
            }
        }

        /// <summary>Pairs the elements of two sequences by position, as far as the shorter one goes.</summary>
        public static IEnumerable<TResult> ZipEx<T1, T2, TResult>(this IEnumerable<T1> first, IEnumerable<T2> second, Func<T1, T2, TResult> selector)
        {
            return Enumerable.Zip(first, second, selector);
        }

        /// <summary>
        /// The leaves of a forest in order. With <paramref name="leavesFirst"/> the leaves among the
        /// nodes of a level come before the leaves found under that level's other nodes; otherwise
        /// each subtree's leaves stand where the subtree stands.
        /// </summary>
        public static IEnumerable<T> CollectLeafNodes<T>(this IEnumerable<T> nodes, Func<T, bool> isLeaf, Func<T, IEnumerable<T>> children, bool leavesFirst)
        {
            var list = nodes.ToList();
            if (leavesFirst)
                return list.Where(isLeaf).Concat(list.Where(n => !isLeaf(n)).SelectMany(n => children(n).CollectLeafNodes(isLeaf, children, true)));
            return list.SelectMany(n => isLeaf(n) ? new[] { n } : children(n).CollectLeafNodes(isLeaf, children, false));
        }

        /// <summary>The selector's result for a value that is not null; default for null.</summary>
        public static TResult IfNotNull<T, TResult>(this T value, Func<T, TResult> selector) where T : class
        {
            return value == null ? default(TResult) : selector(value);
        }
    }
}
