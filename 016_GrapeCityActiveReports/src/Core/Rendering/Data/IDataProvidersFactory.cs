using System.Data.Common;

namespace GrapeCity.ActiveReports.Core.Rendering.Data
{
	/// <summary>
	/// Gives the provider factory and the connection adapter of a data provider by its name.
	/// </summary>
	public interface IDataProvidersFactory
	{
		DbProviderFactory GetFactory(string name);

		IDbConnectionAdapter GetAdapter(string name);
	}
}
