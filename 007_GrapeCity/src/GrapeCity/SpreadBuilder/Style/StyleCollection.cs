using System.Collections;
using System.Collections.Generic;

namespace GrapeCity.SpreadBuilder.Style
{
	/// <summary>
	/// Distinct styles in the order they were first added; an equal style added again gets the
	/// index of the first one.
	/// </summary>
	internal class StyleCollection<T> : IEnumerable<T>
	{
		readonly List<T> _items = new List<T>();
		readonly Dictionary<T, int> _indexes = new Dictionary<T, int>();

		public int Count => _items.Count;

		public T this[int index] => _items[index];

		public int AddItem(T item)
		{
			if (_indexes.TryGetValue(item, out var index))
				return index;
			_items.Add(item);
			_indexes.Add(item, _items.Count - 1);
			return _items.Count - 1;
		}

		public IEnumerator<T> GetEnumerator() => _items.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => _items.GetEnumerator();
	}
}
