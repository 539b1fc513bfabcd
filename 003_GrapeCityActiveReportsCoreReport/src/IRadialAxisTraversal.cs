/*
 * A cartesian coordinate system that also visits its ray axis views and its circle axis views.
 * Each visit uses a visitor taking a radial axis layout and an IEventState context.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IRadialAxisTraversal : ICartesianCoordinateSystem, ICoordinateSystemView, IView, IInterfaceQuery, IIdentifiable, IDisposableView, IChartBinding
	{
		void _traverseRayAxisView<TContext>(IViewVisitor<IRadialAxisLayout, TContext> handler, TContext ctx) where TContext : IEventState;
		void _traverseCircleAxisView<TContext>(IViewVisitor<IRadialAxisLayout, TContext> handler, TContext ctx) where TContext : IEventState;
	}
}
