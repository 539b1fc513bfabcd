using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.Rendering.Bookmarks
{
    /// <summary>
    /// Operations on lazy lists (<see cref="axm{T}"/>; null is the empty list).
    /// </summary>
    internal static class awu
    {
        /// <summary>The items as a list taken from the sequence as far as it is walked; null when there are none.</summary>
        public static axm<T> ToLazyList<T>(IEnumerable<T> items) => FromEnumerator(items.GetEnumerator());

        private static axm<T> FromEnumerator<T>(IEnumerator<T> items) => items.MoveNext() ? new axm<T>(items.Current, () => FromEnumerator(items)) : null;

        public static axm<T> Cons<T>(T head, axm<T> tail) => new axm<T>(head, tail);

        public static axm<TResult> Select<T, TResult>(axm<T> list, Func<T, TResult> selector) => Select(list, (item, index) => selector(item));

        public static axm<TResult> Select<T, TResult>(axm<T> list, Func<T, int, TResult> selector) => Select(list, selector, 0);

        private static axm<TResult> Select<T, TResult>(axm<T> list, Func<T, int, TResult> selector, int index) =>
            list == null ? null : new axm<TResult>(selector(list.Head, index), () => Select(list.Tail, selector, index + 1));

        public static axm<T> Where<T>(axm<T> list, Func<T, bool> predicate)
        {
            while (list != null && !predicate(list.Head))
                list = list.Tail;
            return list == null ? null : new axm<T>(list.Head, () => Where(list.Tail, predicate));
        }

        public static axm<T> SkipWhile<T>(axm<T> list, Func<T, bool> predicate)
        {
            while (list != null && predicate(list.Head))
                list = list.Tail;
            return list;
        }

        /// <summary>The last cell of the list; null for the empty list.</summary>
        public static axm<T> Last<T>(axm<T> list)
        {
            while (list?.Tail != null)
                list = list.Tail;
            return list;
        }

        public static axm<T> Reverse<T>(axm<T> list)
        {
            axm<T> reversed = null;
            for (; list != null; list = list.Tail)
                reversed = Cons(list.Head, reversed);
            return reversed;
        }
    }
}
