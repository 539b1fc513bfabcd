/*
 * Sort direction of a SortBy key; Asc, being zero, is the default.
 */
namespace GrapeCity.ActiveReports.PageReportModel
{
    public enum SortByDirection
    {
        Asc,
        Desc
    }
}
