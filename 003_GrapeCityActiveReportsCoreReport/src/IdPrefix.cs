namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Prefixes of the ids that annotation item views make from their owner's and point's ids.
    /// </summary>
    internal static class IdPrefix
    {
        public const string annImg = "annImg";
        public const string annText = "annText";
        public const string ptImg = "ptImg";
        public const string ptText = "ptText";
    }
}
