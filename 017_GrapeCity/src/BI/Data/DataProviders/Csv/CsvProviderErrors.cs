using System;
using System.Data;

namespace GrapeCity.BI.Data.DataProviders.Csv
{
	/// <summary>
	/// Errors of the CSV provider; each access builds a new exception.
	/// </summary>
	internal static class CsvProviderErrors
	{
		internal static Exception NoPath => new DataException("The CSV connection string names no path.");

		internal static Exception UnsupportedData(string typeName)
		{
			return new NotSupportedException("A CSV data source of type " + typeName + " is not supported.");
		}

		internal static Exception CannotOpen(Exception inner)
		{
			return new DataException("The CSV data could not be opened: " + inner.Message, inner);
		}
	}
}
