using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Represent an area chart series view.
	/// </summary>
	/// <see cref="ILineSeriesView"/>
	internal interface IAreaSeriesView : ICartesianSeriesView, ISeriesPointView, IView, IInterfaceQuery, IHoverable, ISelectable, IIdentifiable, IConditionalFormattingHost, IElementView,
		IChartBinding
	{
		/// <summary>
		/// Returns the symbol point views of the area series.
		/// </summary>
		List<ISymbolPointView> _getSymbolCartesianPointViews();
		List<IShape> _shapes();

		/// <summary>
		/// Finds the segment that contains the point.
		/// </summary>
		ISegmentView _findSegment(IPoint point);
		/// <returns>A <see cref="double"/> value that greater or equals zero.</returns>
		double _getAreaSeriesSegmentLength();

		/// <summary>
		/// Visits each area segment, passing the same context object to every call.
		/// </summary>
		void _traverseAreaSeriesSegment<TContext>(SeriesSegmentVisitor<IAreaSeries, TContext> handler, TContext ctx)
			where TContext : IEventState;
	}
	/// <summary>
	/// Pixel information context.
	/// </summary>
	internal interface IPointFlags : IEventState
	{
		/// <summary>
		/// Flags the first and last point while a traversal runs.
		/// </summary>
		bool IsFirstPoint { set; get; }
		bool IsLastPoint { set; get; }
		/// <summary>
		/// Record the previous point.
		/// </summary>
		IPosition Point { get; set; }
	}
}
