/*
 * An annotation view that can be bound either to a cartesian point view or to a raw 2D coordinate
 * value.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IPointBindable : IScatterPointCoordinates, IAnnotationView, IOverlayView2, IView, IInterfaceQuery, IHoverable, IIdentifiable, IConditionalFormattingHost, IElementView, IChartBinding,
		IChartElement
	{
		void _bindPointView(ICartesianPointView pointView);

		void _bindCoordinateValue(IPoint2D value);
	}
}
