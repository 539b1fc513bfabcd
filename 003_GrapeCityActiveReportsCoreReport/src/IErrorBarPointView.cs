/*
 * An error bar view tied to its overlay and to a cartesian point view. It has a settable filtered
 * flag and an attachment state, and supports binding and replacing its value data.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal partial interface IErrorBarPointView : IChartElement, IOverlayView2, IView, IInterfaceQuery, IHoverable, IIdentifiable, IConditionalFormattingHost, IElementView, IChartBinding
	{
		IErrorBarOverlay _errorBarOverlayView();

		bool _filtered { get; set; }

		ICartesianPointView _pointView();

		bool _attached();

		IErrorBarValue _varibility();

		void _bindPointView();

		void _updateData(IErrorBarValue data);
	}
}
