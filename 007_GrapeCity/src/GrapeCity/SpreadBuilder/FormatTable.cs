/*
 * Maps number format ids to format strings and back. Init fills the built-in ids 0 to 22 and 37 to
 * 49. GetIdFromFormat returns the id of a string it already knows, or gives it the next custom id
 * counting up from 164, so equal strings share one id. Matching is ordinal and case-sensitive.
 */
using System.Collections.Generic;

namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// Number formats of a workbook by id: the built-in ones the file formats define, and custom
	/// ones numbered from 164.
	/// </summary>
	internal class FormatTable
	{
		public const ushort FirstCustomId = 164;
		readonly Dictionary<ushort, string> _formats = new Dictionary<ushort, string>();
		readonly Dictionary<string, ushort> _ids = new Dictionary<string, ushort>();
		/// <summary>
		/// Init does not move this counter, so the first unknown format gets 164 and the next gets
		/// 165.
		/// </summary>
		ushort _nextId = FirstCustomId;

		public void Init()
		{
			Add(0, "General");
			Add(1, "0");
			Add(2, "0.00");
			Add(3, "#,##0");
			Add(4, "#,##0.00");
			Add(5, "\"$\"#,##0_);(\"$\"#,##0)");
			Add(6, "\"$\"#,##0_);[Red](\"$\"#,##0)");
			Add(7, "\"$\"#,##0.00_);(\"$\"#,##0.00)");
			Add(8, "\"$\"#,##0.00_);[Red](\"$\"#,##0.00)");
			Add(9, "0%");
			Add(10, "0.00%");
			Add(11, "0.00E+00");
			Add(12, "# ?/?");
			Add(13, "# ??/??");
			Add(14, "m/d/yyyy");
			Add(15, "d-mmm-yy");
			Add(16, "d-mmm");
			Add(17, "mmm-yy");
			Add(18, "h:mm AM/PM");
			Add(19, "h:mm:ss AM/PM");
			Add(20, "h:mm");
			Add(21, "h:mm:ss");
			Add(22, "m/d/yyyy h:mm");
			Add(37, "#,##0_);(#,##0)");
			Add(38, "#,##0_);[Red](#,##0)");
			Add(39, "#,##0.00_);(#,##0.00)");
			Add(40, "#,##0.00_);[Red](#,##0.00)");
			Add(41, "_(* #,##0_);_(* \\(#,##0\\);_(* \"-\"_);_(@_)");
			Add(42, "_(\"$\"* #,##0_);_(\"$\"* \\(#,##0\\);_(\"$\"* \"-\"_);_(@_)");
			Add(43, "_(* #,##0.00_);_(* \\(#,##0.00\\);_(* \"-\"??_);_(@_)");
			Add(44, "_(\"$\"* #,##0.00_);_(\"$\"* \\(#,##0.00\\);_(\"$\"* \"-\"??_);_(@_)");
			Add(45, "mm:ss");
			Add(46, "[h]:mm:ss");
			Add(47, "mm:ss.0");
			Add(48, "##0.0E+0");
			Add(49, "@");
		}

		/// <summary>
		/// The reverse map keeps the first id a string was added under, so a later id for the same
		/// string does not replace it.
		/// </summary>
		void Add(ushort id, string format)
		{
			_formats[id] = format;
			if (!_ids.ContainsKey(format))
				_ids.Add(format, id);
		}

		public IEnumerable<KeyValuePair<ushort, string>> AllFormats => _formats;

		/// <summary>
		/// Ids that were never added, such as 23 to 36, give null.
		/// </summary>
		public string GetFormatById(ushort id) => _formats.TryGetValue(id, out var format) ? format : null;

		/// <summary>
		/// Example after Init: "0.00" returns 2. "0.000" is new, so it is stored as 164, 164 is
		/// returned and the counter moves to 165. "general" gets a custom id rather than 0.
		/// </summary>
		public ushort GetIdFromFormat(string format)
		{
			if (_ids.TryGetValue(format, out var id))
				return id;
			Add(_nextId, format);
			return _nextId++;
		}
	}
}
