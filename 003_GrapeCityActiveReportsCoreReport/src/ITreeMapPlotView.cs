/*
 * Tree map plot view that returns its root point view, a donut shape builder for point spacing,
 * and a point visibility policy.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface ITreeMapPlotView : IHierarchicalPlotView, IPlotViewBase, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding
  {
    ITreeMapPointView _getRootTreeMapPointView();

    IDonutShapeBuilder _getPointSpacePolicy();

    IPointVisibilityPolicy _getPointVisibilityPolicy();
  }
}
