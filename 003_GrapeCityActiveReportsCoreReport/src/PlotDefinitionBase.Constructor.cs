namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract partial class PlotDefinitionBase<T0>
    {
        /// <summary>
        /// A cartesian plot's definition with the builders of its views, data and encodings, and of its legend
        /// symbols (the default symbols when null); its legend adopter is the one the plugins give.
        /// </summary>
        protected PlotDefinitionBase(T0 definition, ISchema schema, PlotOption2 option, IPlotViewBuilder viewBuilder, IPlotDataBuilder dataBuilder, IEncodingsDefinitionBuilder<IEncodingsDefinitionSource> encodingsBuilder, ILegendSymbolViewBuilder symbolViewBuilder)
            : base(definition, schema, option, viewBuilder, dataBuilder, encodingsBuilder, symbolViewBuilder, null)
        {
        }
    }
}
