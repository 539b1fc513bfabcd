namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // The JSON spellings of the numbers that JSON has no literal for.
    internal static class JsonNonFiniteNumbers
    {
        public const string NaN = "NaN";

        public const string NegativeInfinity = "-Infinity";

        public const string PositiveInfinity = "Infinity";
    }
}
