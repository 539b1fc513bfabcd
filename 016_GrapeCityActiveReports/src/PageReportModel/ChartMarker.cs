namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// The marker of a classic chart data point: its shape, size and style.
    /// </summary>
    public class ChartMarker
    {
        public MarkerType Type { get; set; }

        public Length Size { get; set; }

        public Style Style { get; set; } = new Style();
    }
}
