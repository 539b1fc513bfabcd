namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal partial class WaterfallPlotDefinition<TDefinition>
  {
    /// <summary>
    /// A waterfall plot; builders not given are the waterfall view builder and the cartesian data.
    /// </summary>
    public WaterfallPlotDefinition(TDefinition definition, ISchema schema, PlotOption2 option, IPlotViewBuilder viewBuilder, IPlotDataBuilder dataBuilder)
      : base(definition, schema, option, viewBuilder ?? new WaterfallPlotViewFactory(), dataBuilder ?? new ViewFactoryBase(), new ChartEncodingBuilder(null, null), null)
    {
    }
  }
}
