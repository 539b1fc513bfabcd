namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// The type names of plot options that the plot definition plugins build their plots for; "Bar" as DvOptionBuilder
    /// writes it for bar, column and pie plots.
    /// </summary>
    internal static class ChartType
    {
        public const string Bar = "Bar";

        public const string SplineArea = "SplineArea";
    }
}
