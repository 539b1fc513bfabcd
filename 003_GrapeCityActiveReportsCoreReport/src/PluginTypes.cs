namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// The plugin types that plugins declare, as the registries that collect them name them.
	/// </summary>
	internal static class PluginTypes
	{
		/// <summary>
		/// Axis scale policies: the type AxisScalePolicyRegistry collects (a hidden string, taken
		/// through the same stand-in call, so both read the same token).
		/// </summary>
		public static readonly string _dataAxis = TextResources.DecodeText("", 60306);

		public const string _plotLayout = PlotLayoutBuilders._pluginType;
	}
}
