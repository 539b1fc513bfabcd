/*
 * Wraps sequences as IItemCollection over a Lazy list. The list factory runs on the first Count,
 * indexer or enumeration, and its list is reused after that. ToItemCollection copies the items at
 * once. ToLazyItemCollection defers its ToList, so changes made to the source before first access
 * are seen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components
{
    /// <summary>
    /// Makes item collections of sequences.
    /// </summary>
    public static class ItemCollectionExtensions
    {
        public static IItemCollection<T> Empty<T>() => new ItemCollection<T>(() => new List<T>());

        /// <summary>The items as they are now.</summary>
        public static IItemCollection<T> ToItemCollection<T>(this IEnumerable<T> items)
        {
            var list = items.ToList();
            // The copy is made before returning, so later changes to the source are not seen.
            return new ItemCollection<T>(() => list);
        }

        /// <summary>The items, taken from the sequence when first counted or enumerated.</summary>
        public static IItemCollection<T> ToLazyItemCollection<T>(this IEnumerable<T> items) => new ItemCollection<T>(items.ToList);

        private sealed class ItemCollection<T> : IItemCollection<T>
        {
            private readonly Lazy<List<T>> _items;

            public ItemCollection(Func<List<T>> items)
            {
                // With Lazy's default thread-safety mode, the factory runs at most once, even when
                // the first accesses come from several threads.
                _items = new Lazy<List<T>>(items);
            }

            public int Count => _items.Value.Count;

            public T this[int index] => _items.Value[index];

            public IEnumerator<T> GetEnumerator() => _items.Value.GetEnumerator();

            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }
    }
}
