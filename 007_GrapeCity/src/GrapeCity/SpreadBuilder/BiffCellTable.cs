using System.Collections.Generic;

namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// The cells of one row by column. Setting a value keeps the cell's format.
	/// </summary>
	internal class BiffCellTable
	{
		readonly BiffRow _row;
		readonly SortedDictionary<int, BiffCell> _cells = new SortedDictionary<int, BiffCell>();

		public BiffCellTable(BiffRow row)
		{
			_row = row;
		}

		public int Count => _cells.Count;

		public IEnumerable<BiffCell> Cells => _cells.Values;

		public int FirstColumn => _cells.Count == 0 ? -1 : First();

		public int LastColumn
		{
			get
			{
				var last = -1;
				foreach (var column in _cells.Keys)
					last = column;
				return last;
			}
		}

		int First()
		{
			foreach (var column in _cells.Keys)
				return column;
			return -1;
		}

		public BiffCell this[int column, bool create]
		{
			get
			{
				if (!_cells.TryGetValue(column, out var cell) && create)
				{
					cell = new BiffCell(column);
					_cells.Add(column, cell);
				}
				return cell;
			}
		}

		void Set(int column, BiffCell.CellKind kind, object value)
		{
			var cell = this[column, true];
			cell.Kind = kind;
			cell.Value = value;
		}

		public void AddNumber(int column, double value) => Set(column, BiffCell.CellKind.Number, value);

		public void AddLabelSST(int column, string value) => Set(column, BiffCell.CellKind.Label, _row.Sheet.ParentSheets.OwnerBook.SharedStrings.Add(value));

		public void AddBool(int column, bool value) => Set(column, BiffCell.CellKind.BoolErr, value ? BiffCellBoolErrValues.True : BiffCellBoolErrValues.False);

		public void AddError(int column, BiffCellBoolErrValues value) => Set(column, BiffCell.CellKind.BoolErr, value);

		public void AddBlank(int column) => Set(column, BiffCell.CellKind.Blank, null);

		public void Remove(int column)
		{
			_cells.Remove(column);
		}
	}
}
