using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using GrapeCity.ActiveReports.Extensibility.Data;
using GrapeCity.ActiveReports.Extensibility.Data.SchemaModel;
using GrapeCity.ActiveReports.Internal;

namespace GrapeCity.ActiveReports.ReportsCore.Data.DataProviders
{
	/// <summary>
	/// Builds the schema of a database from the catalog rows a server gives: its columns, primary keys and foreign keys.
	/// </summary>
	public abstract class SqlSchemaProviderBase : IDbSchemaProvider
	{
		/// <summary>A column of a table or view.</summary>
		protected sealed class ColumnRow
		{
			public string Schema, Table, Column, DataType;
			public bool IsView;
		}

		/// <summary>One column pair of a foreign key: the referenced (source) column and the referencing (target) one.</summary>
		protected sealed class ForeignKeyRow
		{
			public string Name, SourceSchema, SourceTable, SourceColumn, TargetSchema, TargetTable, TargetColumn;
		}

		/// <summary>
		/// The schema of the open connection's database. A foreign key whose tables are not read is left out.
		/// </summary>
		public DataSchema GetSchema(DbConnection connection)
		{
			if (connection.State != ConnectionState.Open)
				throw new InvalidOperationException("The connection is not open.");
			var keys = new HashSet<string>(ReadPrimaryKeys(connection).Select(k => Key(k.Item1, k.Item2, k.Item3)));
			var tables = ReadColumns(connection)
				.GroupBy(c => new DbName(c.Table, c.Schema))
				.Select(g => new Table(g.Key, g.First().IsView ? TableType.View : TableType.Table,
					g.Select(c => new Column(c.Column, MapType(c.DataType), keys.Contains(Key(c.Schema, c.Table, c.Column))))))
				.ToDictionary(t => t.Name);
			var foreignKeys = new List<ForeignKey>();
			foreach (var key in ReadForeignKeys(connection).GroupBy(k => new { k.Name, k.SourceSchema, k.SourceTable, k.TargetSchema, k.TargetTable }))
			{
				if (!tables.TryGetValue(new DbName(key.Key.SourceTable, key.Key.SourceSchema), out var source)
					|| !tables.TryGetValue(new DbName(key.Key.TargetTable, key.Key.TargetSchema), out var target))
					continue;
				var sourceColumns = new HashSet<string>(key.Select(k => k.SourceColumn));
				var targetColumns = new HashSet<string>(key.Select(k => k.TargetColumn));
				foreignKeys.Add(new ForeignKey(source, target,
					source.Columns.Where(c => sourceColumns.Contains(c.Name)).ToList(),
					target.Columns.Where(c => targetColumns.Contains(c.Name)).ToList()));
			}
			return new DataSchema(tables.Values, foreignKeys);
		}

		private static string Key(string schema, string table, string column) => schema + "\0" + table + "\0" + column;

		/// <summary>The columns of the tables and views, in their order.</summary>
		protected abstract IEnumerable<ColumnRow> ReadColumns(DbConnection connection);

		/// <summary>The primary key columns as (schema, table, column).</summary>
		protected abstract IEnumerable<Tuple<string, string, string>> ReadPrimaryKeys(DbConnection connection);

		protected abstract IEnumerable<ForeignKeyRow> ReadForeignKeys(DbConnection connection);

		/// <summary>The type of the values of a column of the server's type; object when unknown.</summary>
		protected abstract Type MapType(string dataType);

		/// <summary>
		/// The rows of a catalog query, read while the reader is open.
		/// </summary>
		protected static List<T> Query<T>(DbConnection connection, string sql, Func<IDataRecord, T> read)
		{
			using (var command = connection.CreateCommand())
			{
				command.CommandText = sql;
				using (var reader = command.ExecuteReader())
					return reader.ReadAll().Select(read).ToList();
			}
		}

		/// <summary>
		/// Looks a type name up in a table of names (case aside), first as it is, then without its size ("varchar(20)").
		/// </summary>
		protected static Type MapType(IDictionary<string, Type> types, string dataType)
		{
			if (string.IsNullOrEmpty(dataType))
				return typeof(object);
			Type type;
			if (types.TryGetValue(dataType.Trim(), out type))
				return type;
			int paren = dataType.IndexOf('(');
			return paren > 0 && types.TryGetValue(dataType.Substring(0, paren).Trim(), out type) ? type : typeof(object);
		}
	}
}
