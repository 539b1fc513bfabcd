using System.Collections.Generic;
using System.Linq;

namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// Column widths of a sheet in 1/256 of a character.
	/// </summary>
	internal class ColumnInfoTable
	{
		public const ushort DefaultWidth = 2340;
		readonly SortedDictionary<short, ushort> _widths = new SortedDictionary<short, ushort>();

		public IEnumerable<KeyValuePair<short, ushort>> Widths => _widths;

		public void SetColumnWidth(short column, ushort width) => _widths[column] = width;

		public ushort GetColumnWidth(short column) => _widths.TryGetValue(column, out var width) ? width : DefaultWidth;

		/// <summary>
		/// The number of columns up to the last one with a width.
		/// </summary>
		public int GetNumberofColumns() => _widths.Count == 0 ? 0 : _widths.Keys.Last() + 1;

		/// <summary>
		/// Resets the given columns to the default width; null resets them all.
		/// </summary>
		public void CleanupFormats(IEnumerable<short> columns)
		{
			if (columns == null)
			{
				_widths.Clear();
				return;
			}
			foreach (var column in columns)
				_widths.Remove(column);
		}
	}
}
