namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// The corner of a tablix, above the row headers and left of the column headers (its cells are not
    /// read: nothing renders them yet).
    /// </summary>
    public class TablixCorner
    {
    }
}
