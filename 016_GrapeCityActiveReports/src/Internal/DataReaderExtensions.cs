using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace GrapeCity.ActiveReports.Internal
{
	/// <summary>
	/// Reads the records of a data reader.
	/// </summary>
	internal static class DataReaderExtensions
	{
		/// <summary>
		/// The records, one per <see cref="IDataReader.Read"/>; each is the reader itself, so its values are read before the next one.
		/// </summary>
		public static IEnumerable<IDataRecord> ReadAll(this IDataReader reader)
		{
			while (reader.Read())
				yield return reader;
		}

		/// <summary>
		/// The value of the named column as text; null for a null value.
		/// </summary>
		public static string GetString(this IDataRecord record, string name)
		{
			var value = record[name];
			return value == null || value is DBNull ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
		}
	}
}
