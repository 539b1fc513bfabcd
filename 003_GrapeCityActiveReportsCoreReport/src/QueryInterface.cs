namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Names the legend parts answer to in queryInterface, and the plugin type of the built-in legend registries
    /// ("Compatible", as LegendPolicyBuilders names its own plugin type).
    /// </summary>
    internal static class QueryInterface
    {
        public const string COMPATIBLE = "Compatible";

        public const string LEGENDCONTAINER = "LegendContainer";

        public const string DATAPOINTSPOLICY = "DataPointsPolicy";

        public const string LEGENDCONTAINERPOINTSPOLICY = "LegendContainerPointsPolicy";
    }
}
