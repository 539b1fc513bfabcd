using System;

namespace GrapeCity.BI.Data.DataProviders
{
	/// <summary>
	/// A connection whose data can be supplied by a locate callback.
	/// </summary>
	public interface IDataSourceLocatorEnabled
	{
		/// <summary>
		/// Delegate to locate the desired data source instance; null skips locating.
		/// </summary>
		Action<LocateDataSourceArgs> LocateDataSource { get; set; }
	}
}
