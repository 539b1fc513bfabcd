/*
 * Abstract generic base that only forwards its plot view and definition to CoordinateSystemView2;
 * constraining TPlotView to IPlotView lets the plot view be passed to the base constructor.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class PolarViewBase<TPlotView, TDefinition, TPlotListView> : CoordinateSystemView2<IPlotView, TDefinition, TPlotListView>
        where TPlotView : IPlotView
        where TDefinition : ICoordinateSystemDefinition
        where TPlotListView : IPlotListView
    {
        public PolarViewBase(TPlotView plotView, TDefinition definition) : base(plotView, definition)
        {
        }
    }
}
