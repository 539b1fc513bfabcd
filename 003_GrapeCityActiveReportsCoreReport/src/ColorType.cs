/*
 * Declares an enumeration of color kinds that has no members.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal enum ColorType
    {
    }
}
