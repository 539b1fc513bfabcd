using System.Data.Common;
using GrapeCity.ActiveReports.Core.DataProviders.Implementation;

namespace GrapeCity.BI.Data.DataProviders.Csv
{
	/// <summary>
	/// Provider factory for the <see cref="CsvConnection"/>.
	/// </summary>
	public sealed class CsvDataProviderFactory : DbProviderFactory
	{
		private CsvDataProviderFactory()
		{
		}

		/// <summary>
		/// Instance of provider factory.
		/// </summary>
		public static CsvDataProviderFactory Instance { get; } = new CsvDataProviderFactory();

		/// <inheritdoc/>
		public override DbConnection CreateConnection()
		{
			return new CsvConnection();
		}
	}
}
