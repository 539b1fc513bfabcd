using System;
using System.Data;

namespace GrapeCity.ActiveReports.Core.Rendering.Data
{
	/// <summary>
	/// An adapter whose connections can ask the host for their data.
	/// </summary>
	public interface IDbConnectionAdapterWithDataSource
	{
		/// <summary>
		/// Hands the callback to the connection; false when the connection can't use it.
		/// </summary>
		bool SetDataSourceLocator(IDbConnection connection, Action<LocateDataSourceArgs> func);
	}
}
