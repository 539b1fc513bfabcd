using System.Data.Common;
using GrapeCity.ActiveReports.Core.DataProviders.Implementation;

namespace GrapeCity.BI.Data.DataProviders.Json
{
	/// <summary>
	/// Provider factory for the <see cref="JsonDbConnection"/>.
	/// </summary>
	public sealed class JsonDataProviderFactory : DbProviderFactory
	{
		private JsonDataProviderFactory()
		{
		}

		/// <summary>
		/// Instance of provider factory.
		/// </summary>
		public static JsonDataProviderFactory Instance { get; } = new JsonDataProviderFactory();

		/// <inheritdoc/>
		public override DbConnection CreateConnection()
		{
			return new JsonDbConnection();
		}
	}
}
