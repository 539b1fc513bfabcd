using GrapeCity.ActiveReports.Core.Rendering.Data;

namespace GrapeCity.ActiveReports.Internal
{
	/// <summary>
	/// The connection adapters of the built-in data providers: those that <see cref="ProviderRegistry"/> registers.
	/// </summary>
	internal static class DataProviderAdapters
	{
		public static IDataProvidersFactory Instance => ProviderRegistry.Instance;
	}
}
