using System;
using System.Data.Common;
using System.Linq;
using GrapeCity.ActiveReports.Core.DataProviders.Implementation;

namespace GrapeCity.BI.Data.DataProviders.Csv
{
	/// <summary>
	/// CSV connection string: <c>Path</c> (a file path or a web address), <c>ColumnsSeparator</c>
	/// (one character, a comma by default), <c>HasHeaders</c> (true by default) and <c>Columns</c>
	/// (comma-separated names, each with an optional type, as in <c>Name,Age(Int32)</c>).
	/// </summary>
	public sealed class CsvConnectionString
	{
		private const string PathKey = "Path";
		private const string SeparatorKey = "ColumnsSeparator";
		private const string HasHeadersKey = "HasHeaders";
		private const string ColumnsKey = "Columns";

		private readonly DbConnectionStringBuilder _builder;

		/// <summary>
		/// Parses a connection string; a malformed one throws <see cref="ArgumentException"/>.
		/// </summary>
		public CsvConnectionString(string connectionString)
		{
			_builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
		}

		/// <summary>
		/// Gets or sets the path or address of the CSV data.
		/// </summary>
		public string Path
		{
			get => Get(PathKey);
			set => _builder[PathKey] = value;
		}

		internal char Separator => string.IsNullOrEmpty(Get(SeparatorKey)) ? ',' : Get(SeparatorKey)[0];

		internal bool HasHeaders => string.IsNullOrEmpty(Get(HasHeadersKey)) || bool.Parse(Get(HasHeadersKey));

		internal TypedName[] Columns
		{
			get
			{
				var columns = Get(ColumnsKey);
				if (string.IsNullOrEmpty(columns))
					return null;
				return columns.Split(',').Select(column =>
				{
					int open = column.IndexOf('(');
					if (open < 0)
						return new TypedName(column.Trim(), typeof(string));
					var typeName = column.Substring(open + 1).TrimEnd(')', ' ');
					var type = Type.GetType(typeName, false, true) ?? Type.GetType("System." + typeName, true, true);
					return new TypedName(column.Substring(0, open).Trim(), type);
				}).ToArray();
			}
		}

		private string Get(string key)
		{
			return _builder.TryGetValue(key, out var value) ? value as string : null;
		}

		/// <summary>
		/// Serializes the connection string.
		/// </summary>
		public override string ToString()
		{
			return _builder.ConnectionString;
		}
	}
}
