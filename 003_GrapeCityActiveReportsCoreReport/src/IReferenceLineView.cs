/*
 * A reference line view with an injectable label layouter, a nullable value that can be updated,
 * and legend label text. It also exposes a label view, a link to its overlay, its style, stroke
 * width, legend symbol and coordinate lists.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal partial interface IReferenceLineView : IChartElement, IOverlayView2, IView, IInterfaceQuery, IHoverable, IIdentifiable, IConditionalFormattingHost, IElementView, IChartBinding
	{
		void _injectLabelLayouter(ILabelLayouter layouter);
		SeriesSlice _slice();
		string _label(string value = null);
		string _getLegendLabel();
		void _setLegendText(string value);
		double? _value();
		void _updateData(double? data);
		CartesianReferenceLineLabelView _labelView();
		IReferenceLineOverlay _cartesianReferenceLineOverlayView();
		double? getStrokeWidth();
		AnnotationLegendSymbol getSymbol();
		IStyle2 _getStyle();
		List<double> GetXValues();
		List<double> GetYValues();
	}
}
