/*
 * Maps SQL Server type names to .NET types and names the schemas to skip;
 * InformationSchemaProvider does the reading.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.ReportsCore.Data.DataProviders
{
	/// <summary>
	/// Microsoft SQL Server schema provider.
	/// </summary>
	public sealed class MssqlSchemaProvider : InformationSchemaProvider
	{
		/// <summary>
		/// Lookups ignore case; a name that is not listed, such as "sql_variant", maps to object in
		/// the base MapType.
		/// </summary>
		private static readonly Dictionary<string, Type> DataTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase)
		{
			{ "bit", typeof(bool) }, { "tinyint", typeof(byte) }, { "smallint", typeof(short) }, { "int", typeof(int) }, { "bigint", typeof(long) },
			{ "decimal", typeof(decimal) }, { "numeric", typeof(decimal) }, { "money", typeof(decimal) }, { "smallmoney", typeof(decimal) },
			{ "float", typeof(double) }, { "real", typeof(float) },
			{ "date", typeof(DateTime) }, { "datetime", typeof(DateTime) }, { "datetime2", typeof(DateTime) }, { "smalldatetime", typeof(DateTime) },
			{ "datetimeoffset", typeof(DateTimeOffset) }, { "time", typeof(TimeSpan) },
			{ "char", typeof(string) }, { "varchar", typeof(string) }, { "text", typeof(string) }, { "nchar", typeof(string) },
			{ "nvarchar", typeof(string) }, { "ntext", typeof(string) }, { "xml", typeof(string) }, { "uniqueidentifier", typeof(Guid) },
			{ "binary", typeof(byte[]) }, { "varbinary", typeof(byte[]) }, { "image", typeof(byte[]) }, { "timestamp", typeof(byte[]) },
		};

		/// <summary>
		/// Returns a new array on each read; IsUserSchema checks it for every column row.
		/// </summary>
		protected override IEnumerable<string> SystemSchemas => new[] { "INFORMATION_SCHEMA", "sys" };

		/// <summary>
		/// The base lookup also tries the name before "(", so "varchar(20)" falls back to "varchar"
		/// and maps to string.
		/// </summary>
		protected override Type MapType(string dataType) => MapType(DataTypes, dataType);
	}
}
