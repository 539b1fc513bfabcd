/*
 * A reference line overlay view that gives its definition and the list of chart elements it holds.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IReferenceLineOverlay : IOverlayView, IOverlayViewBase, IPlotAdditionView, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding
	{
		IReferenceLineOverlayDefinition _referenceLineOverlayDefinition();
		List<IChartElement> _itemViews();
	}
}
