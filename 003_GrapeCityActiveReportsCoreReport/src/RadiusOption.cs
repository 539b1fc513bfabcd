/*
 * Declares a single settable radius held as a non-nullable double.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface RadiusOption
    {
        double radius { get; set; }
    }
}
