/*
 * Reads columns, primary keys and foreign keys from the INFORMATION_SCHEMA views for
 * SqlSchemaProviderBase.GetSchema, which groups them into tables and keys. Subclasses give only
 * the system schemas to skip and the type map. Only the columns are filtered by schema. GetSchema
 * drops foreign keys of skipped schemas because it finds no table for them, and their primary key
 * rows match no column.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using GrapeCity.ActiveReports.Internal;

namespace GrapeCity.ActiveReports.ReportsCore.Data.DataProviders
{
	/// <summary>
	/// Reads the schema from the standard INFORMATION_SCHEMA views, leaving out the server's own schemas.
	/// </summary>
	public abstract class InformationSchemaProvider : SqlSchemaProviderBase
	{
		/// <summary>
		/// Joins TABLES only to get TABLE_TYPE. Ordering by ORDINAL_POSITION keeps each table's
		/// columns in declared order, which the grouping in GetSchema preserves.
		/// </summary>
		private const string ColumnsQuery =
			@"SELECT c.TABLE_SCHEMA, c.TABLE_NAME, c.COLUMN_NAME, c.DATA_TYPE, t.TABLE_TYPE
				FROM INFORMATION_SCHEMA.COLUMNS c
				INNER JOIN INFORMATION_SCHEMA.TABLES t ON t.TABLE_SCHEMA = c.TABLE_SCHEMA AND t.TABLE_NAME = c.TABLE_NAME
				WHERE t.TABLE_TYPE IN ('BASE TABLE', 'VIEW')
				ORDER BY c.TABLE_SCHEMA, c.TABLE_NAME, c.ORDINAL_POSITION";

		/// <summary>
		/// Gives one row per key column, so a two-column key yields two rows for the same table.
		/// </summary>
		private const string PrimaryKeysQuery =
			@"SELECT k.TABLE_SCHEMA, k.TABLE_NAME, k.COLUMN_NAME
				FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS c
				INNER JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE k ON k.CONSTRAINT_SCHEMA = c.CONSTRAINT_SCHEMA AND k.CONSTRAINT_NAME = c.CONSTRAINT_NAME
				WHERE c.CONSTRAINT_TYPE = 'PRIMARY KEY'";

		/// <summary>
		/// k1 holds the referencing columns and k2 the columns of the referenced unique key, paired
		/// by ORDINAL_POSITION. k2 is selected first, so for Orders.CustomerId referencing
		/// Customers.Id the row has source Customers.Id and target Orders.CustomerId.
		/// </summary>
		private const string ForeignKeysQuery =
			@"SELECT k1.CONSTRAINT_NAME, k2.TABLE_SCHEMA, k2.TABLE_NAME, k2.COLUMN_NAME, k1.TABLE_SCHEMA, k1.TABLE_NAME, k1.COLUMN_NAME
				FROM INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS r
				INNER JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE k1 ON k1.CONSTRAINT_SCHEMA = r.CONSTRAINT_SCHEMA AND k1.CONSTRAINT_NAME = r.CONSTRAINT_NAME
				INNER JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE k2 ON k2.CONSTRAINT_SCHEMA = r.UNIQUE_CONSTRAINT_SCHEMA AND k2.CONSTRAINT_NAME = r.UNIQUE_CONSTRAINT_NAME
					AND k2.ORDINAL_POSITION = k1.ORDINAL_POSITION";

		/// <summary>The schemas of the server itself, left out (case aside).</summary>
		protected abstract IEnumerable<string> SystemSchemas { get; }

		/// <summary>
		/// The comparison ignores case, so "SYS" is left out as well as "sys".
		/// </summary>
		private bool IsUserSchema(string schema) => !SystemSchemas.Contains(schema, StringComparer.OrdinalIgnoreCase);

		protected override IEnumerable<ColumnRow> ReadColumns(DbConnection connection) =>
			Query(connection, ColumnsQuery, r => new ColumnRow
			{
				Schema = r.GetString(0), Table = r.GetString(1), Column = r.GetString(2), DataType = r.GetString(3),
				IsView = string.Equals(r.GetString(4), "VIEW", StringComparison.OrdinalIgnoreCase)
			}).Where(c => IsUserSchema(c.Schema));

		protected override IEnumerable<Tuple<string, string, string>> ReadPrimaryKeys(DbConnection connection) =>
			Query(connection, PrimaryKeysQuery, r => Tuple.Create(r.GetString(0), r.GetString(1), r.GetString(2)));

		protected override IEnumerable<ForeignKeyRow> ReadForeignKeys(DbConnection connection) =>
			Query(connection, ForeignKeysQuery, r => new ForeignKeyRow
			{
				Name = r.GetString(0), SourceSchema = r.GetString(1), SourceTable = r.GetString(2), SourceColumn = r.GetString(3),
				TargetSchema = r.GetString(4), TargetTable = r.GetString(5), TargetColumn = r.GetString(6)
			});
	}
}
