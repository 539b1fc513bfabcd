using System.Data.Common;
using GrapeCity.ActiveReports.Core.DataProviders.Implementation;

namespace GrapeCity.BI.Data.DataProviders.ObjectDataSource
{
	/// <summary>
	/// Provider factory for the object provider's <see cref="LocatingConnection"/>.
	/// </summary>
	public sealed class ObjectDataProviderFactory : DbProviderFactory
	{
		private ObjectDataProviderFactory()
		{
		}

		/// <summary>
		/// Instance of provider factory.
		/// </summary>
		public static ObjectDataProviderFactory Instance { get; } = new ObjectDataProviderFactory();

		/// <inheritdoc/>
		public override DbConnection CreateConnection()
		{
			return new LocatingConnection();
		}
	}
}
