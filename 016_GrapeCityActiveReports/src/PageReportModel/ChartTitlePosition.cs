namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// Where a classic chart title stands along its width.
    /// </summary>
    public enum ChartTitlePosition
    {
        Center,
        Near,
        Far
    }
}
