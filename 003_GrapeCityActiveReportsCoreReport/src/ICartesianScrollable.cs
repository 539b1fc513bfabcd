/*
 * A plot list view that renders the cartesian system, reports whether it can scroll and exposes
 * its logical size.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface ICartesianScrollable : IPlotListView, IScrollableView, IRectangleView, IView, IInterfaceQuery, ILayoutable
	{
		void _renderCartesianSystem(IRenderSurface ctx, IRenderState refViewport);

		bool _canScroll();
		ISize _getLogicSize();
	}
}
