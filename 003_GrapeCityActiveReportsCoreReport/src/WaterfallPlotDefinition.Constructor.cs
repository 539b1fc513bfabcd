namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal partial class WaterfallPlotDefinition<TDefinition>
    {
        /// <summary>
        /// A waterfall plot's definition: its views come from the waterfall view factory, its data from the cartesian
        /// data builder and its encodings from the chart's encoding builder, unless others are given.
        /// </summary>
        public WaterfallPlotDefinition(TDefinition definition, ISchema schema, PlotOption2 option, IPlotViewBuilder viewBuilder = null, IPlotDataBuilder dataBuilder = null, IEncodingsDefinitionBuilder<IEncodingsDefinitionSource> encodingsBuilder = null)
            : base(definition, schema, option, viewBuilder ?? new WaterfallPlotViewFactory(), dataBuilder ?? new ViewFactoryBase(), encodingsBuilder ?? new ChartEncodingBuilder(null, null), null)
        {
        }
    }

    internal partial class WaterfallChartPlot<T0>
    {
        public WaterfallChartPlot(T0 definition, ISchema schema, PlotOption2 option, IPlotViewBuilder viewBuilder = null, IPlotDataBuilder dataBuilder = null, IEncodingsDefinitionBuilder<IEncodingsDefinitionSource> encodingsBuilder = null)
            : base(definition, schema, option, viewBuilder, dataBuilder, encodingsBuilder)
        {
        }
    }
}
