/*
 * Coordinate system view with no polar math of its own: it forwards the plot view and definition
 * to CoordinateSystemView2 and supplies a ScrollableCoordinateSystemView over itself as its plot
 * list view.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PolarPlotView : CoordinateSystemView2<IPlotView, ICoordinateSystemDefinition, IPlotListView>, IPolarPlotPart, ICoordinateSystemView, IView, IInterfaceQuery, IIdentifiable, IDisposableView, IChartBinding
    {
        public PolarPlotView(IPlotView plotView, ICoordinateSystemDefinition definition) : base(plotView, definition)
        {
        }

        protected override IPlotListView CreatePlotListView()
        {
            return new ScrollableCoordinateSystemView<ICoordinateSystemView>(this);
        }
    }
}
