/*
 * Turns a plot-area container and a data schema into a bar plot definition. It wires in a bar view
 * builder, a base view factory and an encoding builder created with null arguments.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class BarPlotDefinition<T0> : PlotDefinitionBase<T0>, IBarPlotDefinition, ICartesianPlotDefinition, IPlotDefinition2, IChartPluginHost, IAxisProvider, IPlotProvider, ILegendOptionPickPolicyProvider, IPaletteColorProviderHost where T0 : IPlotDefinition
    {
        public BarPlotDefinition(T0 dataContainer, ISchema dr, PlotOption2 pc) : base(dataContainer, dr, pc, new BarPlotViewBuilder(), new ViewFactoryBase(), new ChartEncodingBuilder(null, null), null) { }
    }
}
