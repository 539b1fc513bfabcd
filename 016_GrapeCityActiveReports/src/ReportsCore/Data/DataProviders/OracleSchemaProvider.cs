/*
 * Reads the connected user's own tables and views from the USER_ catalog views. Every row gets
 * USER as its schema, so columns, primary keys and foreign keys all name the same schema, and
 * GetSchema's lookups by schema and table match. No schema filter is needed, since these views
 * cover only the user's objects.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using GrapeCity.ActiveReports.Internal;

namespace GrapeCity.ActiveReports.ReportsCore.Data.DataProviders
{
	/// <summary>
	/// Oracle schema provider: the tables and views of the connected user.
	/// </summary>
	public sealed class OracleSchemaProvider : SqlSchemaProviderBase
	{
		/// <summary>
		/// COLUMN_ID orders each table's columns as declared, and OBJECT_TYPE tells tables from
		/// views.
		/// </summary>
		private const string ColumnsQuery =
			@"SELECT USER, c.TABLE_NAME, c.COLUMN_NAME, c.DATA_TYPE, o.OBJECT_TYPE
				FROM USER_TAB_COLUMNS c
				INNER JOIN USER_OBJECTS o ON o.OBJECT_NAME = c.TABLE_NAME AND o.OBJECT_TYPE IN ('TABLE', 'VIEW')
				ORDER BY c.TABLE_NAME, c.COLUMN_ID";

		/// <summary>
		/// Constraint type 'P' selects primary keys; the query gives one row per key column.
		/// </summary>
		private const string PrimaryKeysQuery =
			@"SELECT USER, k.TABLE_NAME, k.COLUMN_NAME
				FROM USER_CONSTRAINTS c
				INNER JOIN USER_CONS_COLUMNS k ON k.CONSTRAINT_NAME = c.CONSTRAINT_NAME
				WHERE c.CONSTRAINT_TYPE = 'P'";

		/// <summary>
		/// c is the referencing constraint ('R'), f its columns and p the columns of the key it
		/// references, paired by POSITION. p is selected as source and f as target, so
		/// ORDERS.CUST_ID referencing CUSTOMERS.ID gives source CUSTOMERS.ID.
		/// </summary>
		private const string ForeignKeysQuery =
			@"SELECT c.CONSTRAINT_NAME, USER, p.TABLE_NAME, p.COLUMN_NAME, USER, f.TABLE_NAME, f.COLUMN_NAME
				FROM USER_CONSTRAINTS c
				INNER JOIN USER_CONS_COLUMNS f ON f.CONSTRAINT_NAME = c.CONSTRAINT_NAME
				INNER JOIN USER_CONS_COLUMNS p ON p.CONSTRAINT_NAME = c.R_CONSTRAINT_NAME AND p.POSITION = f.POSITION
				WHERE c.CONSTRAINT_TYPE = 'R'";

		/// <summary>
		/// Keys are upper-case names; lookups ignore case. The base MapType tries the part before
		/// "(" too, so "TIMESTAMP(6) WITH TIME ZONE" gives DateTime, and unlisted names give
		/// object.
		/// </summary>
		private static readonly Dictionary<string, Type> DataTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase)
		{
			{ "NUMBER", typeof(decimal) }, { "FLOAT", typeof(double) }, { "BINARY_FLOAT", typeof(float) }, { "BINARY_DOUBLE", typeof(double) },
			{ "CHAR", typeof(string) }, { "NCHAR", typeof(string) }, { "VARCHAR2", typeof(string) }, { "NVARCHAR2", typeof(string) },
			{ "CLOB", typeof(string) }, { "NCLOB", typeof(string) }, { "LONG", typeof(string) },
			{ "DATE", typeof(DateTime) }, { "TIMESTAMP", typeof(DateTime) }, { "BLOB", typeof(byte[]) }, { "RAW", typeof(byte[]) },
		};

		protected override IEnumerable<ColumnRow> ReadColumns(DbConnection connection) =>
			Query(connection, ColumnsQuery, r => new ColumnRow
			{
				Schema = r.GetString(0), Table = r.GetString(1), Column = r.GetString(2), DataType = r.GetString(3),
				IsView = string.Equals(r.GetString(4), "VIEW", StringComparison.OrdinalIgnoreCase)
			});

		protected override IEnumerable<Tuple<string, string, string>> ReadPrimaryKeys(DbConnection connection) =>
			Query(connection, PrimaryKeysQuery, r => Tuple.Create(r.GetString(0), r.GetString(1), r.GetString(2)));

		/// <summary>
		/// GetSchema groups rows that share a constraint name into one key.
		/// </summary>
		protected override IEnumerable<ForeignKeyRow> ReadForeignKeys(DbConnection connection) =>
			Query(connection, ForeignKeysQuery, r => new ForeignKeyRow
			{
				Name = r.GetString(0), SourceSchema = r.GetString(1), SourceTable = r.GetString(2), SourceColumn = r.GetString(3),
				TargetSchema = r.GetString(4), TargetTable = r.GetString(5), TargetColumn = r.GetString(6)
			});

		/// <summary>A TIMESTAMP type carries its precision ("TIMESTAMP(6)"), which is dropped.</summary>
		protected override Type MapType(string dataType) => MapType(DataTypes, dataType);
	}
}
