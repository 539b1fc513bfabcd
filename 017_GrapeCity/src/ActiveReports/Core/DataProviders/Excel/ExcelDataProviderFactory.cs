using System.Data.Common;

namespace GrapeCity.ActiveReports.Core.DataProviders.Excel
{
	/// <summary>
	/// The factory of the EXCEL data provider: the provider list names it, and the engine asks it for a connection.
	/// </summary>
	public sealed class ExcelDataProviderFactory : DbProviderFactory
	{
		public static readonly ExcelDataProviderFactory Instance = new ExcelDataProviderFactory();

		public override DbConnection CreateConnection() => new ExcelConnection();

		public override DbCommand CreateCommand() => new ExcelCommand();
	}
}
