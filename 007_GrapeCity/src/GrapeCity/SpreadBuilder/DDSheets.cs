using System;
using System.Collections;
using System.Collections.Generic;

namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// The sheets of a workbook, in tab order. Sheet names are unique, without regard to case.
	/// </summary>
	public class DDSheets : IEnumerable<DDSheet>
	{
		readonly List<DDSheet> _sheets = new List<DDSheet>();
		readonly HashSet<string> _names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

		internal DDSheets(Workbook ownerBook)
		{
			OwnerBook = ownerBook;
		}

		public Workbook OwnerBook { get; }

		public int Count => _sheets.Count;

		public DDSheet this[int index] => _sheets[index];

		/// <summary>
		/// Adds a sheet with the given name at the end.
		/// </summary>
		public DDSheet Add(string name)
		{
			var sheet = new DDSheet(this, name);
			_sheets.Add(sheet);
			return sheet;
		}

		public void RemoveAt(int index)
		{
			_names.Remove(_sheets[index].Name);
			_sheets.RemoveAt(index);
		}

		/// <summary>
		/// Called by a sheet whose name changes, before it takes the new name.
		/// </summary>
		internal void UpdateKey(string oldName, string newName)
		{
			if (!string.Equals(oldName, newName, StringComparison.OrdinalIgnoreCase) && _names.Contains(newName))
				throw new InvalidDDSheetNameException("Name");
			_names.Remove(oldName);
			_names.Add(newName);
		}

		public IEnumerator<DDSheet> GetEnumerator() => _sheets.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => _sheets.GetEnumerator();
	}
}
