/*
 * Reads delimited text as rows. The constructor reads the first non-blank record. With headers,
 * that record names the columns; without them, it is kept back so the first Read returns it as
 * data, and blank names go to MakeUniqueNames. Defined columns add names and give the types by
 * position, otherwise each column is a string. Read converts each field to its column's type;
 * missing trailing fields become DBNull and extra fields are dropped.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using GrapeCity.BI.Data.DataProviders;
using GrapeCity.BI.Data.DataProviders.DataProviders;

namespace GrapeCity.ActiveReports.Core.DataProviders.Implementation
{
	/// <summary>
	/// Forward-only reader over delimited text: one record a line, fields split by the separator,
	/// double quotes around a field keep separators, line breaks and doubled quotes in it. Names
	/// come from the header line and from the defined columns, which also give the types.
	/// </summary>
	internal class TextDataReader : TextDbDataReader
	{
		private readonly TextReader _reader;
		private readonly char _separator;
		private readonly TypedName[] _columns;
		/// <summary>
		/// A record read ahead by the constructor; Read takes it before reading further.
		/// </summary>
		private string[] _pending;
		private object[] _values;

		/// <summary>
		/// Comma-separated text whose first line names the columns, all read as strings.
		/// </summary>
		public TextDataReader(TextReader reader)
			: this(reader, ',', true, null)
		{
		}

		protected TextDataReader(TextReader reader, char separator, bool hasHeaders, TypedName[] definedColumns)
		{
			_reader = reader;
			_separator = separator;
			// Empty input gives no columns.
			var first = ReadRecord() ?? Array.Empty<string>();
			if (!hasHeaders)
				_pending = first;
			var names = ColumnNames.MakeUniqueNames(hasHeaders ? first : new string[first.Length],
				definedColumns?.Select(c => c.Name).ToArray());
			_columns = names.Select((name, i) => new TypedName(name,
				definedColumns != null && i < definedColumns.Length ? definedColumns[i].Type : typeof(string))).ToArray();
		}

		private string[] ReadRecord()
		{
			string[] record;
			// Blank lines hold no record.
			while ((record = ReadLine()) != null && record.Length == 1 && record[0].Length == 0)
			{
			}
			return record;
		}

		private string[] ReadLine()
		{
			// A null record means the input has ended.
			if (_reader.Peek() < 0)
				return null;
			var fields = new List<string>();
			var field = new StringBuilder();
			// A quote turns quoting on anywhere in a field, not only at its start: x"y,z"w reads
			// as xy,zw.
			bool quoted = false;
			while (true)
			{
				int c = _reader.Read();
				// Inside quotes, separators and line breaks are kept, and a doubled quote adds one
				// quote. Example: "a ""b"", c" becomes a "b", c. End of input inside quotes ends
				// the record.
				if (quoted)
				{
					if (c < 0)
						break;
					if (c != '"')
						field.Append((char)c);
					else if (_reader.Peek() == '"')
						field.Append((char)_reader.Read());
					else
						quoted = false;
				}
				else if (c == '"')
					quoted = true;
				else if (c == _separator)
				{
					fields.Add(field.ToString());
					field.Clear();
				}
				else if (c < 0 || c == '\n' || c == '\r')
				{
					// A CR LF pair is taken as one break, so it does not leave an empty record
					// behind.
					if (c == '\r' && _reader.Peek() == '\n')
						_reader.Read();
					break;
				}
				else
					field.Append((char)c);
			}
			// The last field is added after the loop: "a," gives two fields, and a blank line
			// gives one empty field, which ReadRecord skips.
			fields.Add(field.ToString());
			return fields.ToArray();
		}

		public override bool Read()
		{
			var record = _pending ?? ReadRecord();
			_pending = null;
			if (record == null)
				return false;
			_values = new object[_columns.Length];
			for (int i = 0; i < _columns.Length; i++)
				_values[i] = i < record.Length ? Convert(record[i], _columns[i].Type) : DBNull.Value;
			return true;
		}

		private static object Convert(string text, Type type)
		{
			if (type == typeof(string))
				return text;
			// A blank field in a non-string column is DBNull. Otherwise the text is parsed with
			// the invariant culture, and unparseable text throws.
			if (text.Trim().Length == 0)
				return DBNull.Value;
			return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}

		public override int FieldCount => _columns.Length;

		public override string GetName(int ordinal) => _columns[ordinal].Name;

		public override Type GetFieldType(int ordinal) => _columns[ordinal].Type;

		public override int GetOrdinal(string name)
		{
			int ordinal = Array.FindIndex(_columns, c => c.Name == name);
			if (ordinal < 0)
				throw new InvalidFieldNameException("Field '" + name + "' does not exist.");
			return ordinal;
		}

		public override object GetValue(int ordinal)
		{
			if (_values == null)
				throw new InvalidOperationException("Invalid position in set, please read data first");
			return _values[ordinal];
		}

		public override void Close()
		{
			_reader.Dispose();
		}
	}
}
