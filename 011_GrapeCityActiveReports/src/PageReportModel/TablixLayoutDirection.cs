namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// The direction a tablix's columns run.
    /// </summary>
    public enum TablixLayoutDirection
    {
        LTR,
        RTL
    }
}
