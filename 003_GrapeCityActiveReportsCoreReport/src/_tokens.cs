namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // Text tokens the label views join their lines with.
    internal static class _tokens
    {
        public const string _empty = "";
    }
}
