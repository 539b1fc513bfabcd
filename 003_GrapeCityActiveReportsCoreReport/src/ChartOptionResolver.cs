namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// The name a point visibility policy builder answers in queryInterface (a token made from its own name).
    /// </summary>
    internal static class ChartOptionResolver
    {
        public const string _name = "ChartOptionResolver._name";
    }
}
