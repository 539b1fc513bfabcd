namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// The header rows of a table, printed above its detail rows.
    /// </summary>
    public class Header : HeaderFooter
    {
    }
}
