using System.Collections.ObjectModel;

namespace GrapeCity.ActiveReports.Configuration
{
	/// <summary>
	/// The rendering extensions read from the configuration.
	/// </summary>
	public sealed class RenderingExtensionInfoCollection : Collection<RenderingExtensionInfo>
	{
	}
}
