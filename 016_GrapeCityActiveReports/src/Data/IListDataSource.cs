using System.Collections;
using System.Data;

namespace GrapeCity.ActiveReports.Data
{
	/// <summary>
	/// A data source over a list, read as a data reader.
	/// </summary>
	public interface IListDataSource : IDataReader
	{
		/// <summary>
		/// Gets the list the data source is based on.
		/// </summary>
		IList List { get; }

		/// <summary>
		/// Gets the reader over the list.
		/// </summary>
		IDataReader DataReader { get; }

		object GetValue(string fieldName, int ordinal);
	}
}
