/*
 * An error bar point view that also returns the axis view chosen by a vertical flag.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IErrorBarAxisPointView : IErrorBarPointView, IChartElement, IOverlayView2, IView, IInterfaceQuery, IHoverable, IIdentifiable, IConditionalFormattingHost, IElementView, IChartBinding
	{
		IAxisView _getAxisBy(bool isVertical);
	}
}
