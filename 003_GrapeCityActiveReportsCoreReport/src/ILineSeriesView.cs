using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Represent a chart series line view.
	/// </summary>
	internal interface ILineSeriesView : ICartesianSeriesView, ISeriesPointView, IView, IInterfaceQuery, IHoverable, ISelectable, IIdentifiable, IConditionalFormattingHost, IElementView,
		IChartBinding
	{
		/// <summary>
		/// Returns the symbol point views of the line series.
		/// </summary>
		List<ISymbolPointView> _getSymbolCartesianPointViews();

		/// <summary>
		/// Line aspect of the series.
		/// </summary>
		LineAspect lineAspect { set; get; }
		/// <summary>
		/// All shapes in this view.
		/// </summary>
		List<IShape> _shapes();

		/// <summary>
		/// Finds the segment that contains the point.
		/// </summary>
		ISegmentView _findSegment(IPoint point);
		/// <returns>A <see cref="double"/> value that greater or equals zero.</returns>
		double _getSeriesSegmentLength();

		/// <summary>
		/// Visits each series segment, passing the same context object to every call.
		/// </summary>
		void _traverseSeriesSegment<TContext>(SeriesSegmentVisitor<ChartSegment, TContext> handler, TContext ctx)
			where TContext : IEventState;
	}
	/// <summary>
	/// Styled point that carries a line aspect.
	/// </summary>
	internal interface ILineAspectHolder : IStyledPoint
	{
		LineAspect lineAspect { set; get; }
	}
}
