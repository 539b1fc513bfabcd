namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// Whether an item appears in data exports, as the template writes it.
    /// </summary>
    public enum DataElementOutput
    {
        Auto,
        Output,
        NoOutput,
        ContentsOnly
    }
}
