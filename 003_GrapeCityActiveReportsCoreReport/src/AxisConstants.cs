namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Names the option validators report a value under: the JSON keys of the style options.
	/// </summary>
	internal static class AxisConstants
	{
		internal static class JsonKeys
		{
			public const string fillOpacity = "fillOpacity";
			public const string strokeOpacity = "strokeOpacity";
			public const string strokeDasharray = "strokeDasharray";
			public const string symbolOpacity = "symbolOpacity";
			public const string symbolStrokeOpacity = "symbolStrokeOpacity";
			public const string symbolStrokeWidth = "symbolStrokeWidth";
			public const string symbolStrokeDasharray = "symbolStrokeDasharray";
			public const string symbolSize = "symbolSize";
		}
	}
}
