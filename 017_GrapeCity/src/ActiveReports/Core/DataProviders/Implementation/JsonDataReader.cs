/*
 * Reads JSON rows as a flat table whose columns come once from the row schema. Object properties
 * are walked recursively, and each non-object leaf becomes a column named by its dotted path. A
 * schema that is not an object gives one column with an empty name that reads the whole row. Read
 * advances the row enumerator. GetValue follows the column's path in the current row, converts
 * scalars to the schema type, and wraps arrays in a new reader over their items.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using GrapeCity.BI.Data.DataProviders;
using GrapeCity.BI.Data.DataProviders.DataProviders;
using GrapeCity.BI.Data.DataProviders.Json.Schema;
using Newtonsoft.Json.Linq;

namespace GrapeCity.ActiveReports.Core.DataProviders.Implementation
{
	/// <summary>
	/// Reads JSON rows. Nested objects are flattened into dotted column names ("address.city"); an
	/// array value is read as a nested reader over its items. A missing or null value is DBNull.
	/// </summary>
	internal sealed class JsonDataReader : TextDbDataReader
	{
		private readonly IEnumerator<JToken> _rows;
		private readonly List<KeyValuePair<string, JsonSchemaElement>> _columns = new List<KeyValuePair<string, JsonSchemaElement>>();
		private JToken _current;

		public JsonDataReader(IEnumerable<JToken> rows, JsonSchemaElement rowSchema)
		{
			_rows = rows.GetEnumerator();
			AddColumns(rowSchema, string.Empty);
		}

		/// <summary>
		/// Example: a schema for {"id":1,"address":{"city":"x"}} gives the columns "id" and
		/// "address.city".
		/// </summary>
		private void AddColumns(JsonSchemaElement schema, string prefix)
		{
			if (schema.Type != JsonSchemaElementType.Object)
			{
				_columns.Add(new KeyValuePair<string, JsonSchemaElement>(prefix, schema));
				return;
			}
			foreach (var property in schema.Properties)
				AddColumns(property.Value, prefix.Length == 0 ? property.Key : prefix + "." + property.Key);
		}

		public override bool Read()
		{
			// Once the rows run out, the current row is null, so GetValue then throws.
			_current = _rows.MoveNext() ? _rows.Current : null;
			return _current != null;
		}

		public override int FieldCount => _columns.Count;

		public override string GetName(int ordinal) => _columns[ordinal].Key;

		public override Type GetFieldType(int ordinal)
		{
			switch (_columns[ordinal].Value.Type)
			{
				case JsonSchemaElementType.Integer: return typeof(int);
				case JsonSchemaElementType.Number: return typeof(double);
				case JsonSchemaElementType.Boolean: return typeof(bool);
				// Array columns report IDataReader because GetValue returns a nested reader for
				// them.
				case JsonSchemaElementType.Array: return typeof(IDataReader);
				default: return typeof(string);
			}
		}

		public override int GetOrdinal(string name)
		{
			int ordinal = _columns.FindIndex(c => c.Key == name);
			if (ordinal < 0)
				throw new InvalidFieldNameException("Field '" + name + "' does not exist.");
			return ordinal;
		}

		public override object GetValue(int ordinal)
		{
			if (_current == null)
				throw new InvalidOperationException("Invalid position in set, please read data first");
			var column = _columns[ordinal];
			var token = _current;
			if (column.Key.Length > 0)
			{
				// A path part whose parent is not an object yields null. Example: for
				// "address.city" with "address":"x", the value becomes DBNull.
				foreach (var name in column.Key.Split('.'))
					token = (token as JObject)?[name];
			}
			if (token == null || token.Type == JTokenType.Null)
				return DBNull.Value;
			if (column.Value.Type == JsonSchemaElementType.Array)
				return new JsonDataReader(token.Children(), column.Value.Items);
			// Scalars are converted with the invariant culture to the schema's type, so an integer
			// 3 in a Number column comes back as 3.0. Any other token is returned as its JSON
			// text.
			if (token is JValue value && value.Value is IConvertible)
				return Convert.ChangeType(value.Value, GetFieldType(ordinal), CultureInfo.InvariantCulture);
			return token.ToString();
		}

		public override void Close()
		{
			_rows.Dispose();
		}
	}
}
