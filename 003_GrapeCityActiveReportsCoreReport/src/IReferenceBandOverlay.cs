/*
 * A reference band overlay view that gives its owner definition, its start and end values, and its
 * fill color.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IReferenceBandOverlay : IOverlayView, IOverlayViewBase, IPlotAdditionView, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding
	{
		IReferenceBandOverlayOwner _referenceBandOverlayDefinition();
		double _start();
		double End();
		IColor _fillColor();
	}
}
