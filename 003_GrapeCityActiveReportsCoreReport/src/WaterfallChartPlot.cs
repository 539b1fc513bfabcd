namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal partial class WaterfallChartPlot<T0>
    {
        /// <summary>
        /// A waterfall chart plot, drawn by the waterfall plot view unless another view builder is given.
        /// </summary>
        public WaterfallChartPlot(T0 definition, ISchema schema, PlotOption2 option, IPlotViewBuilder viewBuilder, IPlotDataBuilder dataBuilder)
            : base(definition, schema, option, viewBuilder ?? new PlotViewFactory3(), dataBuilder)
        {
        }
    }
}
