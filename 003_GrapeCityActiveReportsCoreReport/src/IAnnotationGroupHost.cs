/*
 * Declares an annotation host that also acts as a point-bindable annotation. It gathers
 * rectangle-box text annotation views through _attach, returns them as a list from
 * _getGroupedViews, and exposes its parent view and layout.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IAnnotationGroupHost : IPointBindable, IScatterPointCoordinates, IAnnotationView, IOverlayView2, IView, IInterfaceQuery, IHoverable, IIdentifiable, IConditionalFormattingHost, IElementView,
		IChartBinding, IChartElement
	{
		AttachmentAgentManager _hostAttachmentManager();

		/// <summary>
		/// To process the positioning behavior.
		/// </summary>
		TextBoxLayout _positionTextAnnotation();

		void _attach(IRectangleBoxTextAnnotationView r);

		List<IRectangleBoxTextAnnotationView> _getGroupedViews();

		IView _getParentView();
	}
}
