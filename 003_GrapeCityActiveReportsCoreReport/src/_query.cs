namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Names of the interfaces point groups answer in queryInterface (tokens made from their own names).
    /// </summary>
    internal static class _query
    {
        public const string _dataLabel = "_query._dataLabel";

        public const string _tooltip = "_query._tooltip";

        public const string _tracker = "_query._tracker";
    }
}
