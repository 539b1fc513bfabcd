/*
 * Builds the plot view for OHLC series definitions. The builder returns a ChartPlotView2 when the
 * definition is an IOhlcSeriesDefinition and null otherwise, and every group of that plot view is
 * shown through a ChartPlotViewAdapter.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class ChartPlotView2<TPlotArea> : ChartViewBase<TPlotArea>, IOhlcPlotView, IBarPointView, ICartesianPlotView, IPlotViewBase, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding
where TPlotArea : IPlotAreaView
  {
    #region constructors
    public ChartPlotView2(TPlotArea plotArea, IOhlcSeriesDefinition definition, ICartesianPlotDataModel dataModel)
      : base(plotArea, definition, dataModel)
    {
    }
    #endregion

    #region overrides
    protected override ICartesianGroupView CreateGroupView(ICartesianGroupDataModel group, int groupIndex)
    {
      // The groupIndex is not passed on; the adapter gets only this plot view and the group's data
      // model.
      return new ChartPlotViewAdapter(this, group);
    }
    #endregion
  }

  internal class PlotViewBuilder2 : IPlotViewBuilder
  {
    public IPlotViewBase _buildPlotView(IPlotAreaView plotArea, IPlotDefinition2 definition, IPlotData data)
    {
      // The data is cast with as, so data that is not an ICartesianPlotDataModel reaches the
      // constructor as null.
      if (definition is IOhlcSeriesDefinition) return new ChartPlotView2<IPlotAreaView>(plotArea, definition as IOhlcSeriesDefinition, data as ICartesianPlotDataModel
        );
      return null;
    }
  }
}
