/*
 * Parallel plot view that leaves layout to its generic base and supplies one piece: each series is
 * drawn by a ParallelPolylineView built from its series data model.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ParallelPlotView<TPlotArea> : ParallelPlotViewBase<TPlotArea, IParallelSeriesView, IPlotDataModel, IParallelPlotDataModel>, IParallelPlotOwner, IAxisLayout, IParallelPlotView, IPlotViewBase, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding where TPlotArea : IPlotAreaView
	{
		public ParallelPlotView(TPlotArea plotArea, IPlotDataModel plotData, IParallelPlotDataModel parallelData)
			: base(plotArea, plotData, parallelData)
		{
		}
		protected override IParallelSeriesView CreateSeriesView(IParallelSeriesDataModel seriesData)
		{
			return new ParallelPolylineView(this, seriesData);
		}
	}
}
