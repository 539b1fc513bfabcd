/*
 * Builds a report data schema from a connection's "Tables", "Columns" and "Foreign Keys" schema
 * collections. It also supplies a single CSV connection adapter, which rewrites the file path in a
 * connection string against the report's base location before assigning it. GetSchema first
 * collects tables with their columns and the raw foreign-key rows, then links each relation to the
 * table objects by name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using GrapeCity.ActiveReports.Core.Rendering.Data;
using GrapeCity.ActiveReports.Extensibility.Data;
using GrapeCity.ActiveReports.Extensibility.Data.SchemaModel;
using GrapeCity.ActiveReports.ReportsCore.Data.DataProviders;
using GrapeCity.BI.Data.DataProviders.Csv;

namespace GrapeCity.ActiveReports.Internal
{
	internal class DbSchemaProvider : IDbSchemaProvider
	{
		public DataSchema GetSchema(DbConnection connection)
		{
			var (tables, foreignKeyRecords) = FillSchemaPrototype(connection);
			// ToDictionary throws ArgumentException on duplicate table names.
			var tablesDic = tables.ToDictionary(x => x.Name);
			// Keeps the first relation per source table and column. A key naming a table absent
			// from Tables makes the lookup throw KeyNotFoundException, and since the query is
			// deferred, that happens when the sequence is enumerated.
			var relations = foreignKeyRecords.GroupBy(fk => new { fk.Source, fk.ColumnName }).Select(g => g.First())
				.Select(k => new { k, tables = new { source = tablesDic[new DbName(k.Source)], target = tablesDic[new DbName(k.Target)] } })
				.Select(t => new ForeignKey(t.tables.source, t.tables.target, t.tables.source.Columns.Where(x => x.Name == t.k.ColumnName)));
			return new DataSchema(tablesDic.Values, relations);
		}

		private Tuple<List<Table>, List<ForeignKeyRelation>> FillSchemaPrototype(DbConnection connection)
		{
			var tables = new List<Table>();
			foreach (DataRow tableRow in connection.GetSchema("Tables").Rows)
			{
				var tableName = tableRow["table_name"].ToString();
				// Column rows typed as IDataReader mark nested tables and get the type Table
				// instead.
				var columns = connection.GetSchema("Columns", new[] { tableName }).Rows.OfType<DataRow>()
					.Select(column => new Column(
						column["column_name"].ToString(),
						(Type)column["data_type"] != typeof(IDataReader) ? (Type)column["data_type"] : typeof(Table), false))
					.ToList();
				tables.Add(new Table(new DbName(tableName), TableType.Table, columns));
			}

			var foreignKeyRecords = connection.GetSchema("Foreign Keys").Rows.OfType<DataRow>()
				.Select(keyRow => new ForeignKeyRelation(keyRow["table_from"].ToString(), keyRow["table_to"].ToString(), keyRow["column_name"].ToString()))
				.ToList();

			return new Tuple<List<Table>, List<ForeignKeyRelation>>(tables, foreignKeyRecords);
		}

		/// <summary>
		/// Holds one foreign-key row by table and column names only, before tables are resolved.
		/// </summary>
		private class ForeignKeyRelation
		{
			public ForeignKeyRelation(string source, string target, string column)
			{
				Source = source;
				Target = target;
				ColumnName = column;
			}

			public string Source { get; }
			public string Target { get; }
			public string ColumnName { get; }
		}
	}

	/// <summary>
	/// Singleton: the private constructor leaves Instance as the only object.
	/// </summary>
	internal sealed class CsvConnectionAdapter : DefaultConnectionAdapter
	{
		private CsvConnectionAdapter()
		{
		}

		public static readonly CsvConnectionAdapter Instance = new CsvConnectionAdapter();

		public override bool IsSetConnectionStringSupported => true;

		public override void SetConnectionString(DbConnection connection, string connectionString, DbConnectionAdapterContext context)
		{
			var baseUriValue = context.ResourceLocator?.BaseUri;
			var basePath = baseUriValue == null ? null : UriExtensions.GetLocalPath(baseUriValue);

			// The path is rewritten only when both a base path and a connection string exist;
			// otherwise the string is assigned as given.
			if (!string.IsNullOrEmpty(basePath) && !string.IsNullOrEmpty(connectionString))
			{
				var storedConnectionString = new CsvConnectionString(connectionString);
				// On any result but Ok the stored path stays as parsed, though ToString still
				// re-serializes the string.
				if (PathValidator.ValidatePath(basePath, storedConnectionString.Path, out var newPath) == PathValidator.ValidationResult.Ok)
				{
					storedConnectionString.Path = newPath;
				}

				connectionString = storedConnectionString.ToString();
			}

			connection.ConnectionString = connectionString;
		}
	}
}
