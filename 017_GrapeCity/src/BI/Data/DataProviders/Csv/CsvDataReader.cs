using System;
using System.IO;
using GrapeCity.ActiveReports.Core.DataProviders.Implementation;

namespace GrapeCity.BI.Data.DataProviders.Csv
{
	/// <summary>
	/// Reads the CSV data that a connection string names, with its separator, header line and
	/// defined columns.
	/// </summary>
	internal sealed class CsvDataReader : TextDataReader
	{
		/// <param name="connectionString">The CSV connection string.</param>
		/// <param name="getStream">Opens the data at the path of the connection string.</param>
		public CsvDataReader(string connectionString, Func<string, Stream> getStream)
			: this(new CsvConnectionString(connectionString), getStream)
		{
		}

		private CsvDataReader(CsvConnectionString connectionString, Func<string, Stream> getStream)
			: base(new StreamReader(getStream(connectionString.Path)), connectionString.Separator,
				connectionString.HasHeaders, connectionString.Columns)
		{
		}
	}
}
