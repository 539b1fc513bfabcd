namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// The category axis or a value axis of a classic chart.
    /// </summary>
    public class ChartAxis
    {
        public Axis Axis { get; set; } = new Axis();
    }
}
