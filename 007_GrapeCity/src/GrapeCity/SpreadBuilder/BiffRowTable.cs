using System.Collections.Generic;
using System.Linq;

namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// The rows of a sheet by index. First and last indexes are -1 for an empty sheet.
	/// </summary>
	internal class BiffRowTable
	{
		readonly DDSheet _sheet;
		readonly SortedDictionary<int, BiffRow> _rows = new SortedDictionary<int, BiffRow>();

		public BiffRowTable(DDSheet sheet)
		{
			_sheet = sheet;
		}

		public IEnumerable<BiffRow> Rows => _rows.Values;

		public BiffRow this[int row, bool create]
		{
			get
			{
				if (!_rows.TryGetValue(row, out var biffRow) && create)
				{
					biffRow = new BiffRow(_sheet, row);
					_rows.Add(row, biffRow);
				}
				return biffRow;
			}
		}

		public void Clear() => _rows.Clear();

		public int RwFirst() => _rows.Count == 0 ? -1 : _rows.Keys.First();

		public int RwLast() => _rows.Count == 0 ? -1 : _rows.Keys.Last();

		public int ColFirst()
		{
			var first = -1;
			foreach (var row in _rows.Values)
			{
				var column = row.BiffCells.FirstColumn;
				if (column >= 0 && (first < 0 || column < first))
					first = column;
			}
			return first;
		}

		public int ColLast() => _rows.Count == 0 ? -1 : _rows.Values.Max(r => r.BiffCells.LastColumn);

		/// <summary>
		/// The number of rows up to the last one used.
		/// </summary>
		public int rowCount() => RwLast() + 1;

		/// <summary>
		/// The number of columns up to the last one used.
		/// </summary>
		public int columnCount() => ColLast() + 1;
	}
}
