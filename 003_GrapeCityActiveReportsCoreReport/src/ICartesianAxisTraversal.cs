namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Represent the cartesian system with xy coordinate axis. In this system,
	/// we support multiple horizontal axis and vertical axis.
	/// </summary>
	internal interface ICartesianAxisTraversal : ICartesianCoordinateSystem, ICoordinateSystemView, IView, IInterfaceQuery, IIdentifiable, IDisposableView, IChartBinding, IRectangularBounds, IStyleHolder
	{
		/// <summary>
		/// Returns the layout type of this coordinate system as a string.
		/// </summary>
		string _getLayoutType();

		/// <summary>
		/// Visits each horizontal axis view with the handler, passing the same context object to
		/// every call.
		/// </summary>
		void _traverseHorizontalAxisView<TContext>(IViewVisitor<IAxisLabelMeasure, TContext> handler, TContext ctx)
			where TContext : IEventState;

		/// <summary>
		/// Visits each vertical axis view with the handler, passing the same context object to
		/// every call.
		/// </summary>
		void _traverseVerticalAxisView<TContext>(IViewVisitor<IAxisLabelMeasure, TContext> handler, TContext ctx)
			where TContext : IEventState;
	}
	/// <summary>
	/// Coordinate system definition for the plain cartesian xy chart type.
	/// </summary>
	internal partial class CartesianXyPlot : CoordinateSystemDefinitionBase
	{
		/// <summary>
		/// Hides the base ChartType constant, so the value read depends on the static type used.
		/// </summary>
		public new const string ChartType = "CartesianXy";
	}
}
