namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // Definition of a high-low plot: a cartesian plot whose view the high-low plot view builder (HiLoPlotViewBuilder)
    // builds.
    internal class HiLoPlotDefinition<T0> : PlotDefinitionBase<T0>, IHiLoSeriesDefinition where T0 : IPlotDefinition
    {
        public HiLoPlotDefinition(T0 definition, ISchema schema, PlotOption2 option, ILegendSymbolViewBuilder symbolViewBuilder)
            : base(definition, schema, option, new HiLoPlotViewBuilder(), new ViewFactoryBase(), new ChartEncodingBuilder(null, null), symbolViewBuilder)
        {
        }
    }
}
