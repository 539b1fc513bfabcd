/*
 * A coordinate system view with lists of horizontal and vertical axis views, a minimum inner size,
 * and scroll checks per direction and overall. It also has a settable cluster tracker, rendering,
 * and axis attachment whose inner flag is optional and nullable.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface ICartesianCoordinateSystem : ICoordinateSystemView, IView, IInterfaceQuery, IIdentifiable, IDisposableView, IChartBinding
	{
		System.Collections.Generic.List<IAxisView> _getHorizontalAxisViews();
		System.Collections.Generic.List<IAxisView> _getVerticalAxisViews();
		SizeOption _innerMinSize();
		bool _horizontalCanScroll();
		bool _verticalCanScroll();
		bool _canScroll();
		ClusterGroupTracker _barExtension { set; get; }
		void _renderCartesianSystem(IRenderSurface ctx, IRenderState refViewport);
		IAxisView _attachAxisView(IAxis2 axis, IPlotDefinition2 axisDefinition, bool? isInner = null);
	}
}
