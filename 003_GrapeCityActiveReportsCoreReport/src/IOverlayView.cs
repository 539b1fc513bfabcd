/*
 * Combines IOverlayViewBase and IView, and returns a cartesian plot view through
 * _getCartesianPlotView.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IOverlayView : IOverlayViewBase, IView
    {
        ICartesianPlotView _getCartesianPlotView();
    }
}
