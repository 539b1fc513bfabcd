using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.Rendering.Bookmarks
{
    /// <summary>
    /// Operations on lazy lists (<see cref="LazyList{T}"/>; null is the empty list).
    /// </summary>
    internal static class LazyLists
    {
        /// <summary>The items as a list taken from the sequence as far as it is walked; null when there are none.</summary>
        public static LazyList<T> ToLazyList<T>(IEnumerable<T> items) => FromEnumerator(items.GetEnumerator());

        private static LazyList<T> FromEnumerator<T>(IEnumerator<T> items) => items.MoveNext() ? new LazyList<T>(items.Current, () => FromEnumerator(items)) : null;

        public static LazyList<T> Cons<T>(T head, LazyList<T> tail) => new LazyList<T>(head, tail);

        public static LazyList<TResult> Select<T, TResult>(LazyList<T> list, Func<T, TResult> selector) => Select(list, (item, index) => selector(item));

        public static LazyList<TResult> Select<T, TResult>(LazyList<T> list, Func<T, int, TResult> selector) => Select(list, selector, 0);

        private static LazyList<TResult> Select<T, TResult>(LazyList<T> list, Func<T, int, TResult> selector, int index) =>
            list == null ? null : new LazyList<TResult>(selector(list.Head, index), () => Select(list.Tail, selector, index + 1));

        public static LazyList<T> Where<T>(LazyList<T> list, Func<T, bool> predicate)
        {
            while (list != null && !predicate(list.Head))
                list = list.Tail;
            return list == null ? null : new LazyList<T>(list.Head, () => Where(list.Tail, predicate));
        }

        public static LazyList<T> SkipWhile<T>(LazyList<T> list, Func<T, bool> predicate)
        {
            while (list != null && predicate(list.Head))
                list = list.Tail;
            return list;
        }

        /// <summary>The last cell of the list; null for the empty list.</summary>
        public static LazyList<T> Last<T>(LazyList<T> list)
        {
            while (list?.Tail != null)
                list = list.Tail;
            return list;
        }

        public static LazyList<T> Reverse<T>(LazyList<T> list)
        {
            LazyList<T> reversed = null;
            for (; list != null; list = list.Tail)
                reversed = Cons(list.Head, reversed);
            return reversed;
        }
    }
}
