/*
 * An overlay view and annotation parent that returns its text group definition.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface ITextAnnotationOverlay : IAnnotationParent, IAnnotationViewDefinition, IOverlayViewBase, IPlotAdditionView, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding, IOverlayView
	{
		ITextGroupDefinition _textAnnotationOverlayDefinition();
	}
}
