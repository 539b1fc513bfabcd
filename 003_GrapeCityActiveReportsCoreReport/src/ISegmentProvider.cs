/*
 * Combines the curve segment, segments provider, path metrics, shape points and interface query
 * contracts without adding members.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface ISegmentProvider : ICurveSegmentView, ISegmentsProvider, IPathMetrics, IShapePoints, IInterfaceQuery
    {
    }
}
