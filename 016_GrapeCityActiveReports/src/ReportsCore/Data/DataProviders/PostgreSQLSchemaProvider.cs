/*
 * Maps PostgreSQL type names to .NET types and skips its catalog schemas;
 * InformationSchemaProvider does the reading.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.ReportsCore.Data.DataProviders
{
	/// <summary>
	/// PostgreSQL schema provider.
	/// </summary>
	public sealed class PostgreSQLSchemaProvider : InformationSchemaProvider
	{
		/// <summary>
		/// Keys are spelled-out names, such as "timestamp without time zone"; a short alias such as
		/// "int4" is not listed and maps to object.
		/// </summary>
		private static readonly Dictionary<string, Type> DataTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase)
		{
			{ "smallint", typeof(short) }, { "integer", typeof(int) }, { "bigint", typeof(long) },
			{ "numeric", typeof(decimal) }, { "money", typeof(decimal) }, { "real", typeof(float) }, { "double precision", typeof(double) },
			{ "boolean", typeof(bool) }, { "text", typeof(string) }, { "character varying", typeof(string) }, { "character", typeof(string) },
			{ "json", typeof(string) }, { "jsonb", typeof(string) }, { "xml", typeof(string) }, { "uuid", typeof(Guid) },
			{ "date", typeof(DateTime) }, { "timestamp without time zone", typeof(DateTime) }, { "timestamp with time zone", typeof(DateTime) },
			{ "time without time zone", typeof(TimeSpan) }, { "interval", typeof(TimeSpan) }, { "bytea", typeof(byte[]) },
		};

		/// <summary>
		/// The comparison ignores case, so "PG_CATALOG" is skipped too.
		/// </summary>
		protected override IEnumerable<string> SystemSchemas => new[] { "pg_catalog", "information_schema" };

		protected override Type MapType(string dataType) => MapType(DataTypes, dataType);
	}
}
