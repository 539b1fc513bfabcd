namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <see cref="IAreaPointTraversal"/>
	/// <see cref="ICurveSeriesView"/>
	internal interface IPointsTraversal
	{
		/// <summary>
		/// Visits each point, passing the same context object to every call.
		/// </summary>
		void _traversePoint<TContext>(PositionedVisitor<IPosition, TContext> callback, TContext ctx)
			where TContext : IEventState;
		/// <summary>
		/// Gets length by all line strings to draw points.
		/// </summary>
		/// <returns>A <see cref="double"/> value that greater or equals zero.</returns>
		double _getPointsLength();
	}
}
