/*
 * A waterfall connecting-line overlay view that gives its definition and its default style.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IWaterfallOverlay : IOverlayView, IOverlayViewBase, IPlotAdditionView, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding
	{
		IWaterfallConnectLineOverlayOwner _waterfallConnectLineOverlayDefinition();
		IStyle2 _getDefaultStyle();
	}
}
