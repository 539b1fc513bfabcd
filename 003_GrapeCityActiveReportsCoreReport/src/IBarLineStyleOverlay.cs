/*
 * An overlay view that also supplies the style used to draw its bar lines.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IBarLineStyleOverlay : IOverlayView, IOverlayViewBase, IPlotAdditionView, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding
	{
		IStyle2 _getBarLineStyle();
	}
}
