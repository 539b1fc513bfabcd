using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Rendering.Components.Map.TileProviders
{
	/// <summary>
	/// A map tile provider named in the configuration: its name, display name, type name and settings.
	/// </summary>
	public sealed class TileProviderInfo
	{
		public TileProviderInfo(string name, string displayName, string type)
		{
			Name = name;
			DisplayName = displayName;
			Type = type;
		}

		public string Name { get; }

		public string DisplayName { get; }

		public string Type { get; }

		public IDictionary<string, string> Settings { get; } = new Dictionary<string, string>();
	}
}
