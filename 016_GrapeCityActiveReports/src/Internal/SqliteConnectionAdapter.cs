/*
 * Turns report parameters into SQLite SQL text: a name gets an "@" prefix if it lacks one, and a
 * multivalue parameter becomes a comma-separated list of single-quoted literals.
 */
using System;
using System.Globalization;
using System.Linq;

namespace GrapeCity.ActiveReports.Internal
{
	/// <summary>
	/// SQLite connection adapter
	/// </summary>
	internal sealed class SqliteConnectionAdapter : DbConnectionAdapterBase
	{
		public static readonly SqliteConnectionAdapter Instance = new SqliteConnectionAdapter();

		private SqliteConnectionAdapter()
			: base(-1)
		{
		}

		protected override string CreateParameterNamePattern(string name)
		{
			return base.CreateParameterNamePattern(name.StartsWith("@") ? name : $"@{name}");
		}

		protected override string MultivalueParameterValueToString(object[] value)
		{
			return string.Join(",", value.Select(ParameterValueToString));
		}

		/// <summary>
		/// Example: {1, "O'Brien"} gives '1','O''Brien'; the doubled quote keeps the literal
		/// closed, and a DateTime is written as 'yyyy-MM-dd HH:mm:ss'.
		/// </summary>
		private static string ParameterValueToString(object parameterValue)
		{
			if (parameterValue is DateTime dateTime)
			{
				return $"'{dateTime:yyyy-MM-dd HH:mm:ss}'";
			}
			return "'" + Convert.ToString(parameterValue, CultureInfo.InvariantCulture).Replace("'", "''") + "'";
		}
	}
}
