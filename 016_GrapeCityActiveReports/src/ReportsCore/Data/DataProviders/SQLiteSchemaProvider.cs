using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using GrapeCity.ActiveReports.Internal;

namespace GrapeCity.ActiveReports.ReportsCore.Data.DataProviders
{
	/// <summary>
	/// SQLite schema provider: tables and views from sqlite_master, their columns and keys from the table pragmas.
	/// </summary>
	public sealed class SQLiteSchemaProvider : SqlSchemaProviderBase
	{
		/// <summary>
		/// Columns take their type from the affinity rules of SQLite: the declared type's name decides.
		/// </summary>
		protected override Type MapType(string dataType)
		{
			// The checks run in order and the first match wins. "BIGINT" gives long, "VARCHAR(10)"
			// string, "DATETIME" DateTime, "NUMERIC" decimal, and "FLOATING POINT" long, because
			// it contains "INT". A null or empty type gives byte[].
			var type = (dataType ?? string.Empty).ToUpperInvariant();
			if (type.Contains("INT"))
				return typeof(long);
			if (type.Contains("CHAR") || type.Contains("CLOB") || type.Contains("TEXT"))
				return typeof(string);
			if (type.Contains("BLOB") || type.Length == 0)
				return typeof(byte[]);
			if (type.Contains("REAL") || type.Contains("FLOA") || type.Contains("DOUB"))
				return typeof(double);
			if (type.Contains("DATE") || type.Contains("TIME"))
				return typeof(DateTime);
			if (type.Contains("BOOL"))
				return typeof(bool);
			return typeof(decimal);
		}

		/// <summary>
		/// The NOT LIKE pattern skips SQLite's internal sqlite_ objects; the second item is true
		/// for views.
		/// </summary>
		private static List<Tuple<string, bool>> Tables(DbConnection connection) =>
			Query(connection, "SELECT name, type FROM sqlite_master WHERE type IN ('table', 'view') AND name NOT LIKE 'sqlite_%' ORDER BY name",
				r => Tuple.Create(r.GetString(0), r.GetString(1) == "view"));

		private static string Quote(string name) => "'" + name.Replace("'", "''") + "'";

		protected override IEnumerable<ColumnRow> ReadColumns(DbConnection connection) =>
			Tables(connection).SelectMany(t => Query(connection, "PRAGMA table_info(" + Quote(t.Item1) + ")", r => new ColumnRow
			{
				Schema = null, Table = t.Item1, Column = r.GetString("name"), DataType = r.GetString("type"), IsView = t.Item2
			}));

		/// <summary>
		/// A pk of "0" marks a column outside the key; those rows yield null and are filtered out.
		/// </summary>
		protected override IEnumerable<Tuple<string, string, string>> ReadPrimaryKeys(DbConnection connection) =>
			Tables(connection).SelectMany(t => Query(connection, "PRAGMA table_info(" + Quote(t.Item1) + ")",
				r => r.GetString("pk") != "0" ? Tuple.Create((string)null, t.Item1, r.GetString("name")) : null).Where(k => k != null));

		/// <summary>
		/// Only tables are asked for foreign keys. "table" and "to" give the referenced side and
		/// "from" gives this table's column. Rows of one key share an id, so the table name plus
		/// the id groups them in GetSchema.
		/// </summary>
		protected override IEnumerable<ForeignKeyRow> ReadForeignKeys(DbConnection connection) =>
			Tables(connection).Where(t => !t.Item2).SelectMany(t => Query(connection, "PRAGMA foreign_key_list(" + Quote(t.Item1) + ")", r => new ForeignKeyRow
			{
				Name = t.Item1 + "_" + r.GetString("id"), SourceTable = r.GetString("table"), SourceColumn = r.GetString("to"),
				TargetTable = t.Item1, TargetColumn = r.GetString("from")
			}));
	}
}
