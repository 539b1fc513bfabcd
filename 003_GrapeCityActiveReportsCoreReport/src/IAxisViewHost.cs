/*
 * A coordinate-system view that builds an axis view from a horizontal axis plus its definition and
 * renders the cartesian system.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IAxisViewHost : ICoordinateSystemView, IView, IInterfaceQuery, IIdentifiable, IDisposableView, IChartBinding
	{
		IAxisView _attachAxisView(IAxis2 horizontalAxis, IPlotDefinition2 horizontalAxisDefinition);

		void _renderCartesianSystem(IRenderSurface ctx, IRenderState refViewport);
	}
}
