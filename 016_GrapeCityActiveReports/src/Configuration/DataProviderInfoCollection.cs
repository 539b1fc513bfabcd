using System.Collections.ObjectModel;

namespace GrapeCity.ActiveReports.Configuration
{
	/// <summary>
	/// The data providers read from the configuration.
	/// </summary>
	public sealed class DataProviderInfoCollection : Collection<DataProviderInfo>
	{
	}
}
