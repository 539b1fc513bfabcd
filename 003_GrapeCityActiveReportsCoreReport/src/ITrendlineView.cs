/*
 * Declares the trendline view family. A shape view holds math expressions and is laid out from
 * line points, an index list and y values. A label view gives its label, legend symbol,
 * coordinates and group view, and has a label setter. An overlay exposes its owner, its chart
 * elements and its default style.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface ITrendlineView : IShapeView, IView, IInterfaceQuery
	{
		List<MathExpression> expressions { get; }

		void _layout(IRenderSurface ctx, List<IPoint> linePoints, List<double> index, List<double> ys);
	}
	/// <summary>
	/// A readonly source interface.
	/// </summary>
	/// <see cref="IChartElement"/>
	internal interface ITrendlineLabelView : IChartElement, IOverlayView2, IView, IInterfaceQuery, IHoverable, IIdentifiable, IConditionalFormattingHost, IElementView, IChartBinding
	{
		string _label();

		void _setLabel(string value);

		AnnotationLegendSymbol getSymbol();

		List<double> GetXValues();
		List<double> GetYValues();

		ICartesianGroupView _getCartesianGroupView();
	}
	internal interface ITrendlineOverlay : IOverlayView, IOverlayViewBase, IPlotAdditionView, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding
	{
		ITrendlineOverlayOwner _trendlineOverlayDefinition();

		System.Collections.Generic.List<IChartElement> _itemViews();

		IStyle2 _getDefaultStyle();
	}
}
