using System;
using System.Data.Common;
using GrapeCity.ActiveReports.Core.Rendering.Data;
using GrapeCity.ActiveReports.Internal;
using GrapeCity.BI.Data.DataProviders.Csv;

namespace GrapeCity.ActiveReports.Data
{
	/// <summary>
	/// A CSV file as the data of a section report; the connection string is that of the CSV provider
	/// ("Path=orders.csv;HasHeaders=True").
	/// </summary>
	public class CsvDataSource : FileProviderDataSource
	{
		/// <summary>
		/// Gets the path of the file, or null when the connection string names none.
		/// </summary>
		public string FilePath
		{
			get
			{
				try
				{
					return string.IsNullOrEmpty(ConnectionString) ? null : new CsvConnectionString(ConnectionString).Path;
				}
				catch (ArgumentException)
				{
					return null;
				}
			}
		}

		internal override DbProviderFactory Factory => CsvDataProviderFactory.Instance;

		internal override IDbConnectionAdapter Adapter => CsvConnectionAdapter.Instance;

		internal override string CommandText => string.Empty;
	}
}
