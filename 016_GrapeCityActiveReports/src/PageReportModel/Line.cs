namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// A line from the top-left to the bottom-right corner of its box.
    /// </summary>
    public class Line : ReportItem
    {
    }
}
