namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// Where the tick marks of a classic chart axis stand.
    /// </summary>
    public enum TickMarks
    {
        None,
        Inside,
        Outside,
        Cross
    }
}
