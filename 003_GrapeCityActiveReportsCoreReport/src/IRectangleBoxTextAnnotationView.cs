/*
 * A point-bindable annotation that also rotates its layout and returns its rectangle-box text
 * annotation shape.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IRectangleBoxTextAnnotationView : IPointBindable, IScatterPointCoordinates, IAnnotationView, IOverlayView2, IView, IInterfaceQuery, IHoverable, IIdentifiable, IConditionalFormattingHost, IElementView,
		IChartBinding, IChartElement, ILayoutRotator
	{
		TextAnnotationShape _rectangleBoxTextSymbolAnnotation();
	}
}
