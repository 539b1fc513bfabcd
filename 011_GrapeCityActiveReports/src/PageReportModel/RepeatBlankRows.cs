namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// Whether a table fills the rest of its page (or group) with blank detail rows.
    /// </summary>
    public enum RepeatBlankRows
    {
        None,
        FillPage,
        FillGroup
    }
}
