/*
 * Declares a settable width and height, each held as a Dimension.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface SizeOption
    {
        Dimension width { get; set; }
        Dimension height { get; set; }
    }
}
