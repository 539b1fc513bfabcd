namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// The footer rows of a table, printed below its detail rows.
    /// </summary>
    public class Footer : HeaderFooter
    {
    }
}
