/*
 * An annotation view that exposes its x and y values as lists of doubles and the cartesian group
 * view it belongs to.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IScatterPointCoordinates : IAnnotationView, IOverlayView2, IView, IInterfaceQuery, IHoverable, IIdentifiable, IConditionalFormattingHost, IElementView, IChartBinding, IChartElement
	{
		List<double> XValues();

		List<double> YValues();

		ICartesianGroupView _getCartesianGroupView();
	}
}
