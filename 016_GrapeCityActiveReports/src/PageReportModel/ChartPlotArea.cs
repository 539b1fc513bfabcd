namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// The plot area of a classic chart: its style and the style of the lines that join the series of stacked bars.
    /// </summary>
    public class ChartPlotArea
    {
        public Style Style { get; set; } = new Style();

        public Style SeriesLineStyle { get; set; } = new Style();
    }
}
