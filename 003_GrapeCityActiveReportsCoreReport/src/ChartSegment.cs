/*
 * Declares a member that reports the length of a series curve segment.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface ChartSegment
    {
        double _getSeriesCurveSegmentLength();
    }
}
