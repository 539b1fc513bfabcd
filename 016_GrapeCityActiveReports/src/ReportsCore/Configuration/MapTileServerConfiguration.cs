namespace GrapeCity.ActiveReports.ReportsCore.Configuration
{
	/// <summary>
	/// The settings of a map tile server read from the configuration.
	/// </summary>
	public sealed class MapTileServerConfiguration
	{
		public string AppID { get; set; }

		public int MaxConnections { get; set; }

		/// <summary>The timeout of a request, in milliseconds.</summary>
		public int Timeout { get; set; }
	}
}
