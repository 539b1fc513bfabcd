namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // The JSON spellings of the numbers that JSON has no literal for.
    internal static class bjg
    {
        public const string rw = "NaN";

        public const string pw = "-Infinity";

        public const string nw = "Infinity";
    }
}
