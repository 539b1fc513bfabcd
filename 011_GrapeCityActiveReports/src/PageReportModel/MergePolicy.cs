namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// Whether a cell merges with the cells below it that show the same value.
    /// </summary>
    public enum MergePolicy
    {
        Never,
        Always,
        Restricted
    }
}
