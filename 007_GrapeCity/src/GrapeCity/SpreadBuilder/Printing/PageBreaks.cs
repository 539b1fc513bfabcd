using System.Collections;
using System.Collections.Generic;

namespace GrapeCity.SpreadBuilder.Printing
{
	/// <summary>
	/// Manual page breaks of a sheet in one direction: the row (or column) before which the page
	/// breaks, and the range of columns (or rows) the break spans.
	/// </summary>
	public class PageBreaks : IEnumerable<(ushort Position, ushort Start, ushort End)>
	{
		readonly List<(ushort Position, ushort Start, ushort End)> _breaks = new List<(ushort, ushort, ushort)>();

		public int Count => _breaks.Count;

		public void AddPageBreak(ushort position, ushort start, ushort end)
		{
			_breaks.Add((position, start, end));
		}

		public void Clear()
		{
			_breaks.Clear();
		}

		public IEnumerator<(ushort Position, ushort Start, ushort End)> GetEnumerator() => _breaks.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => _breaks.GetEnumerator();
	}
}
