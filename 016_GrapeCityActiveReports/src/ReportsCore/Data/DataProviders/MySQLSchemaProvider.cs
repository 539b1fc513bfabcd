/*
 * Reads MySQL catalog metadata from an open connection and turns it into a DataSchema of tables,
 * views, columns and foreign keys. GetSchema runs the tables query through GetTableSchema, then
 * the foreign-key query through GetForeignKeys, on the same connection, one after the other. Both
 * readers are fully drained into lists before their commands are disposed. Rows are kept only for
 * the connection's current database, or for every schema when that name is blank. The private
 * record structs carry the rows between steps, and DataTypeMapper converts MySQL type names to CLR
 * types.
 */
#pragma warning disable CS1591
namespace GrapeCity.ActiveReports.ReportsCore.Data.DataProviders
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.Common;
	using System.Globalization;
	using System.Linq;
	using Extensibility.Data;
	using Extensibility.Data.SchemaModel;
	using Internal;

	public sealed class MySQLSchemaProvider : IDbSchemaProvider
	{
		private static class TableColumnNames
		{
			public const string Schema = "TABLE_SCHEMA";
			public const string Name = "TABLE_NAME";
			public const string Type = "TABLE_TYPE";
		}

		private static class ColumnMetadataNames
		{
			public const string Name = "COLUMN_NAME";
			public const string IsNullable = "IS_NULLABLE";
			public const string DataType = "DATA_TYPE";
			public const string IsKey = "IS_PRIMARY_KEY";
		}

		private static class ForeignKeyColumnNames
		{
			public const string Name = "FK_NAME";
			public const string TableSchema = "FK_TABLE_SCHEMA";
			public const string TableName = "FK_TABLE_NAME";
			public const string ColumnName = "FK_COLUMN_NAME";
			public const string ReferencedTableSchema = "PK_TABLE_SCHEMA";
			public const string ReferencedTableName = "PK_TABLE_NAME";
			public const string ReferencedColumnName = "PK_COLUMN_NAME";
			public const string ReferencedKeyName = "PK_NAME";
		}

		/// <summary>
		/// Primary-key rows from the second branch have NULL type, nullability and table type, and
		/// MAX ignores NULLs, so grouping merges them with the column rows. For example, (t, db,
		/// id, int, NO, BASE TABLE, 0) and (t, db, id, NULL, NULL, NULL, 1) become (t, db, id, int,
		/// NO, BASE TABLE, 1). A group with no TABLES row has a NULL table type and is removed by
		/// HAVING.
		/// </summary>
		private const string TablesQueryTemplate =
			@"SELECT TABLE_NAME, TABLE_SCHEMA, COLUMN_NAME, MAX(DATA_TYPE) AS DATA_TYPE,
									MAX(IS_NULLABLE) AS IS_NULLABLE, MAX(TABLE_TYPE) AS TABLE_TYPE,
									MAX(IS_PRIMARY_KEY) AS IS_PRIMARY_KEY FROM
								(
									SELECT Objects.TABLE_NAME, Objects.TABLE_SCHEMA, Columns.COLUMN_NAME, 
										Columns.DATA_TYPE, Columns.IS_NULLABLE, TABLE_TYPE, 0 AS IS_PRIMARY_KEY
									FROM INFORMATION_SCHEMA.TABLES AS Objects 
									INNER JOIN INFORMATION_SCHEMA.COLUMNS Columns ON Objects.TABLE_SCHEMA = Columns.TABLE_SCHEMA 
									AND Objects.TABLE_NAME = Columns.TABLE_NAME
								UNION
									SELECT B.TABLE_NAME, B.TABLE_SCHEMA, B.COLUMN_NAME, NULL AS DATA_TYPE, NULL AS IS_NULLABLE,
										NULL AS TABLE_TYPE, 1 AS PK  
									FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS A, INFORMATION_SCHEMA.KEY_COLUMN_USAGE B 
									WHERE CONSTRAINT_TYPE = 'PRIMARY KEY' AND A.CONSTRAINT_NAME = B.CONSTRAINT_NAME
								) AS CombinedData
								GROUP BY TABLE_NAME,TABLE_SCHEMA,COLUMN_NAME HAVING MAX(TABLE_TYPE) IN ('BASE TABLE','VIEW') ";

		/// <summary>
		/// Both KEY_COLUMN_USAGE joins produce one row per key column, and matching
		/// ORDINAL_POSITION pairs them by position. A key (a, b) that references (x, y) yields the
		/// pairs a–x and b–y.
		/// </summary>
		private const string ForeignKeysQuery =
			@"SELECT  
					 KCU1.CONSTRAINT_NAME AS FK_NAME 
					,KCU1.TABLE_SCHEMA AS FK_TABLE_SCHEMA
					,KCU1.TABLE_NAME AS FK_TABLE_NAME 
					,KCU1.COLUMN_NAME AS FK_COLUMN_NAME 
					,KCU2.CONSTRAINT_NAME AS PK_NAME 
						,KCU2.TABLE_SCHEMA AS PK_TABLE_SCHEMA
					,KCU2.TABLE_NAME AS PK_TABLE_NAME 
					,KCU2.COLUMN_NAME AS PK_COLUMN_NAME 
				FROM INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS AS RC 

				INNER JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE AS KCU1 
					ON KCU1.CONSTRAINT_CATALOG = RC.CONSTRAINT_CATALOG  
					AND KCU1.CONSTRAINT_SCHEMA = RC.CONSTRAINT_SCHEMA 
					AND KCU1.CONSTRAINT_NAME = RC.CONSTRAINT_NAME 

				INNER JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE AS KCU2 
					ON KCU2.CONSTRAINT_CATALOG = RC.UNIQUE_CONSTRAINT_CATALOG  
					AND KCU2.CONSTRAINT_SCHEMA = RC.UNIQUE_CONSTRAINT_SCHEMA 
					AND KCU2.CONSTRAINT_NAME = RC.UNIQUE_CONSTRAINT_NAME 
					AND KCU2.TABLE_NAME = RC.REFERENCED_TABLE_NAME 
					AND KCU2.ORDINAL_POSITION = KCU1.ORDINAL_POSITION ";

#pragma warning restore CS1591

		/// <summary>
		/// Throws unless the connection is already open. Tables are keyed by name plus schema, and
		/// foreign keys touching a table not among them are skipped.
		/// </summary>
		public DataSchema GetSchema(DbConnection connection)
		{
			if (connection.State != ConnectionState.Open)
			{
				throw new InvalidOperationException("The connection is not open.");
			}

			// ToDictionary keys each table by name plus schema and throws if two groups share that
			// key. Only name, type and key flag reach Column, so the NotNullable flag stops here.
			var tables = GetTableSchema(connection)
				.Select(t => new Table(new DbName(t.Name, t.Schema),
					type: t.TableType == DbTableType.View ? TableType.View : TableType.Table,
					columns: t.Columns.Select(c => new Column(
						name: c.Name,
						dataType: c.DataType,
						isKey: (c.Constraints & ColumnRecord.Constraint.PrimaryKey) == ColumnRecord.Constraint.PrimaryKey))))
				.ToDictionary(x => x.Name);

			// This sequence stays deferred and is evaluated against the tables dictionary when
			// DataSchema enumerates it. Key columns are selected by filtering the table's own
			// columns by name, so they follow table column order rather than key position.
			var foreignKeys = GetForeignKeys(connection)
				.Where(k => tables.ContainsKey(new DbName(k.SourceTableName, k.SourceTableSchema))
					&& tables.ContainsKey(new DbName(k.TargetTableName, k.TargetTableSchema)))
				.Select(k => new
				{
					k,
					tables = new
					{
						source = tables[new DbName(k.SourceTableName, k.SourceTableSchema)],
						target = tables[new DbName(k.TargetTableName, k.TargetTableSchema)],
						sourceColumns = new HashSet<string>(k.Relations.Select(r => r.Source)),
						targetColumns = new HashSet<string>(k.Relations.Select(r => r.Target))
					}
				})
				.Select(a => new ForeignKey(
					source: a.tables.source,
					target: a.tables.target,
					sourceColumns: a.tables.source.Columns.Where(x => a.tables.sourceColumns.Contains(x.Name)),
					targetColumns: a.tables.target.Columns.Where(x => a.tables.targetColumns.Contains(x.Name))));

			return new DataSchema(tables.Values, foreignKeys);
		}

		/// <summary>
		/// Holds one grouped table or view and its columns, as built by GetTableSchema.
		/// </summary>
		private struct TableRecord
		{
			public readonly string Schema;
			public readonly string Name;
			public readonly DbTableType TableType;
			public readonly IEnumerable<ColumnRecord> Columns;

			public TableRecord(string schema, string name, DbTableType type, IEnumerable<ColumnRecord> columns)
			{
				Schema = schema;
				Name = name;
				TableType = type;
				Columns = columns;
			}
		}

		/// <summary>
		/// Holds one column with its mapped CLR type and flag-combined constraints.
		/// </summary>
		private struct ColumnRecord
		{
			/// <summary>
			/// The values are bit flags, so one column can be both PrimaryKey and NotNullable
			/// (value 3).
			/// </summary>
			[Flags]
			public enum Constraint
			{
				None = 0,

				PrimaryKey = 1,

				NotNullable = 2
			}

			public readonly string Name;
			public readonly Type DataType;
			public readonly Constraint Constraints;

			public ColumnRecord(string name, Type dataType, Constraint constraints)
			{
				Name = name;
				DataType = dataType;
				Constraints = constraints;
			}
		}

		/// <summary>
		/// Holds one foreign-key constraint as built by GetForeignKeys, with its column pairs in
		/// Relations.
		/// </summary>
		private struct ForeignKeyRecord
		{
			public readonly string Name;
			public readonly string SourceTableSchema;
			public readonly string SourceTableName;
			public readonly string TargetTableSchema;
			public readonly string TargetTableName;
			public readonly IEnumerable<RelationPair> Relations;

			/// <summary>
			/// Holds one column pair of a constraint: Source is a referenced-side column and Target
			/// a referencing-side column.
			/// </summary>
			public struct RelationPair
			{
				public readonly string Source;
				public readonly string Target;

				public RelationPair(string source, string target)
				{
					Source = source;
					Target = target;
				}
			}

			public ForeignKeyRecord(string name, string sourceTableSchema, string sourceTableName, string targetTableSchema, string targetTableName, IEnumerable<RelationPair> relations)
			{
				Name = name;
				SourceTableSchema = sourceTableSchema;
				SourceTableName = sourceTableName;
				TargetTableSchema = targetTableSchema;
				TargetTableName = targetTableName;
				Relations = relations;
			}
		}

		/// <summary>
		/// Returns one record per constraint. The source side is the referenced (PK_*) table and
		/// the target side is the referencing (FK_*) table.
		/// </summary>
		private static IEnumerable<ForeignKeyRecord> GetForeignKeys(DbConnection connection)
		{
			using (var command = connection.CreateCommand())
			{
				command.CommandText = ForeignKeysQuery;
				using (var reader = command.ExecuteReader())
				{
					// The schema filter uses FK_TABLE_SCHEMA and falls back to comparing the value
					// with itself when Database is blank, which keeps every row. GroupBy then
					// merges the per-column rows of one constraint into one record. ToList runs
					// the whole pipeline before the reader and command are disposed at the end of
					// the using blocks.
					return
						reader.ReadAll()
							.Select(@record => new
							{
								record,
								sourceTableSchemaValue = @record.GetString("FK_TABLE_SCHEMA")
							})
							.Where(a => a.sourceTableSchemaValue ==
										(string.IsNullOrWhiteSpace(connection.Database)
											? a.sourceTableSchemaValue
											: connection.Database))
							.Select(a => new
							{
								a,
								data = new
								{
									name = a.record.GetString("FK_NAME"),
									sourceTableSchema = a.record.GetString("PK_TABLE_SCHEMA"),
									sourceTableName = a.record.GetString("PK_TABLE_NAME"),
									sourceColumn = a.record.GetString("PK_COLUMN_NAME"),
									targetTableSchema = a.sourceTableSchemaValue,
									targetTableName = a.record.GetString("FK_TABLE_NAME"),
									targetColumn = a.record.GetString("FK_COLUMN_NAME")
								}
							})
							.GroupBy(a => new
							{
								a.data.name,
								a.data.sourceTableSchema,
								a.data.sourceTableName,
								a.data.targetTableSchema,
								a.data.targetTableName
							}, a => a.data)
							.Select(constraint => new ForeignKeyRecord(
								constraint.Key.name, 
								constraint.Key.sourceTableSchema, 
								constraint.Key.sourceTableName,
								constraint.Key.targetTableSchema, 
								constraint.Key.targetTableName,
								constraint.Select(relation => new ForeignKeyRecord.RelationPair(relation.sourceColumn, relation.targetColumn))))
							.ToList();
				}
			}
		}

		/// <summary>
		/// Lookups ignore case, so "VARCHAR" and "varchar" both map to string.
		/// </summary>
		private static class DataTypeMapper
		{
			private static readonly Dictionary<string, Type>
				DataTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase)
				{
					{ "text", typeof(string) },
					{ "tinytext", typeof(string) },
					{ "mediumtext", typeof(string) },
					{ "longtext", typeof(string) },
					{ "json", typeof(string) },
					{ "enum", typeof(string) },
					{ "set", typeof(string) },
					{ "blob", typeof(byte[]) },
					{ "tinyblob", typeof(byte[]) },
					{ "mediumblob", typeof(byte[]) },
					{ "longblob", typeof(byte[]) },
					{ "int", typeof(int) },
					{ "smallint", typeof(short) },
					{ "mediumint", typeof(int) },
					{ "tinyint", typeof(sbyte) },
					{ "bigint", typeof(long) },
					{ "double", typeof(double) },
					{ "decimal", typeof(decimal) },
					{ "float", typeof(float) },
					{ "datetime", typeof(DateTime) },
					{ "date", typeof(DateTime) },
					{ "time", typeof(TimeSpan) },
					{ "timestamp", typeof(DateTime) },
					{ "year", typeof(int) },
					{ "char", typeof(string) },
					{ "nchar", typeof(string) },
					{ "varchar", typeof(string) },
					{ "nvarchar", typeof(string) },
					{ "binary", typeof(byte[]) },
					{ "varbinary", typeof(byte[]) },
					{ "bit", typeof(ulong) },
					{ "geometry", typeof(byte[]) }
				};

			public static Type GetMappedType(string nativeDataType)
			{
				// Any name that is not in the table, such as "point", maps to object rather than
				// throwing.
				return DataTypes.ContainsKey(nativeDataType) ? DataTypes[nativeDataType] : typeof(object);
			}
		}

		private enum DbTableType
		{
			Table = 0,
			View = 1,
		}

		/// <summary>
		/// This is an iterator, so the query runs only when a caller first enumerates it. GetSchema
		/// does this at once through ToDictionary, which closes this reader before the foreign-key
		/// query starts.
		/// </summary>
		private static IEnumerable<TableRecord> GetTableSchema(DbConnection connection)
		{
			using (var command = connection.CreateCommand())
			{
				// The template has no format placeholder, so the text sent is the query as
				// written. Filtering by database happens in the Where below.
				command.CommandText = string.Format(TablesQueryTemplate, connection.Database);

				using (var reader = command.ExecuteReader())
				{
					// GetTableType throws on any table type other than BASE TABLE or VIEW, so any
					// other row fails the whole read rather than being skipped. Nullability is
					// true only for "YES" and the key flag only for "1". Rows are grouped by name,
					// schema and type so that each table's columns end up together.
					var tables = reader
						.ReadAll()
						.Select(@record => new
						{
							record,
							type = GetTableType(record.GetString("TABLE_TYPE"))
						})
						.Select(a => new
						{
							a, 
							schemaValue = Convert.ToString(a.record["TABLE_SCHEMA"], InvariantCulture)
						})
						.Where(a => (a.a.type == DbTableType.Table || a.a.type == DbTableType.View) &&
									a.schemaValue ==
									(!string.IsNullOrWhiteSpace(connection.Database)
										? connection.Database
										: a.schemaValue))
						.Select(a => new
						{
							table = new
							{
								schema = a.schemaValue,
								name = Convert.ToString(a.a.record["TABLE_NAME"], InvariantCulture),
								type = a.a.type
							},
							column = new
							{
								name = Convert.ToString(a.a.record["COLUMN_NAME"], InvariantCulture),
								nativeType = Convert.ToString(a.a.record["DATA_TYPE"], InvariantCulture),
								isNullable =
								Convert.ToString(a.a.record["IS_NULLABLE"], InvariantCulture)
									.Equals("YES", StringComparison.InvariantCultureIgnoreCase),
								isKey =
								Convert.ToString(a.a.record["IS_PRIMARY_KEY"], InvariantCulture)
									.Equals("1", StringComparison.InvariantCultureIgnoreCase)
							}
						})
						.GroupBy(a => new
						{
							a.table.name,
							a.table.schema,
							a.table.type
						}, a => a.column);

					// ToList materializes the groups while the reader is still open, before the
					// first yield.
					foreach (var t in tables.ToList())
					{
						// Constraints start at None and gain PrimaryKey or NotNullable by bitwise
						// OR. For example, a non-nullable key column gets 1 | 2 = 3.
						yield return new TableRecord(
							t.Key.schema,
							t.Key.name,
							t.Key.type,
							t.Select(x => new ColumnRecord(
								x.name,
								DataTypeMapper.GetMappedType(x.nativeType),
								ColumnRecord.Constraint.None
								| (x.isKey ? ColumnRecord.Constraint.PrimaryKey : ColumnRecord.Constraint.None)
								| (x.isNullable ? ColumnRecord.Constraint.None : ColumnRecord.Constraint.NotNullable))));
					}
				}
			}
		}

		/// <summary>
		/// Maps the catalog's table type string, ignoring case, to DbTableType.
		/// </summary>
		private static DbTableType GetTableType(string value)
		{
			if (value == null)
			{
				throw new ArgumentNullException("value");
			}

			// Uppercasing first lets "view" and "View" match the "VIEW" case.
			switch (value.ToUpperInvariant())
			{
				case "BASE TABLE":
					return DbTableType.Table;
				case "VIEW":
					return DbTableType.View;
				default:
					// This exception propagates out of GetTableSchema, and from there out of
					// GetSchema.
					throw new ArgumentException(string.Format("Unsupported table type {0}.", value));
			}
		}

		/// <summary>
		/// Supplies the invariant culture to the Convert.ToString calls so that converted values do
		/// not depend on the current thread's culture.
		/// </summary>
		private static CultureInfo InvariantCulture
		{
			get { return CultureInfo.InvariantCulture; }
		}
	}
}
#pragma warning restore CS1591
