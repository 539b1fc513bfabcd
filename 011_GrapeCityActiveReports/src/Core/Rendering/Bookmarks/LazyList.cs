using System;
using System.Collections;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.Rendering.Bookmarks
{
    /// <summary>
    /// A list cell: a head and the rest of the list (null at the end), the rest made when first asked for.
    /// A null list is the empty list.
    /// </summary>
    internal sealed class LazyList<T> : IEnumerable<T>
    {
        private readonly Lazy<LazyList<T>> _tail;

        public LazyList(T head, LazyList<T> tail)
            : this(head, () => tail)
        {
        }

        public LazyList(T head, Func<LazyList<T>> tail)
        {
            Head = head;
            _tail = new Lazy<LazyList<T>>(tail);
        }

        public T Head { get; }

        public LazyList<T> Tail => _tail.Value;

        public IEnumerator<T> GetEnumerator()
        {
            for (var cell = this; cell != null; cell = cell.Tail)
                yield return cell.Head;
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
