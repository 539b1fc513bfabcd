namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// The major or minor grid lines of a classic chart axis: whether they show, and their style.
    /// </summary>
    public class ChartGridLines
    {
        public bool ShowGridLines { get; set; }

        public Style Style { get; set; } = new Style();
    }
}
