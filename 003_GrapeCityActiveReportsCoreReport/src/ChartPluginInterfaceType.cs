namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// The key a plugin answers in queryInterface when asked for the default plugin.
    /// </summary>
    internal static class ChartPluginInterfaceType
    {
        public const string DEFAULT = "IDefaultPlugin";
    }
}
