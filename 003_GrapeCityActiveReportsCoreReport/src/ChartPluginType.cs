namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Plugin types of the chart's plugins, each the type its registry collects.
    /// </summary>
    internal static class ChartPluginType
    {
        public const string coordinateSystemViewBuilder = CoordinateSystemLayoutBuilders._pluginType;
    }
}
