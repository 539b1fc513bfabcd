namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// Whether an element is written when the report's data is exported; Auto lets the element's kind decide.
    /// </summary>
    public enum DataElementOutput
    {
        Auto,
        Output,
        NoOutput,
        ContentsOnly
    }
}
