using System.Data.Common;
using GrapeCity.BI.Data.DataProviders.TextProvidersBase;

namespace GrapeCity.ActiveReports.Core.DataProviders.Implementation
{
	/// <summary>
	/// Connection of the object provider: its data is an object given when it is made, or else the
	/// one that the locate callback supplies.
	/// </summary>
	internal sealed class LocatingConnection : TextDbConnection
	{
		/// <summary>
		/// The data source given to the connection, if any.
		/// </summary>
		internal readonly object GivenDataSource;

		public LocatingConnection()
		{
		}

		public LocatingConnection(object dataSource)
		{
			GivenDataSource = dataSource;
		}

		protected override DbCommand CreateDbCommand() => new ObjectCommand(this);
	}
}
