/*
 * Builds the plot factory for parallel coordinate systems, passing the plot definition, schema,
 * option, coordinate system type and builders on to the base class unchanged.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // Its encodings are built by an EncodingDefinitionsBuilder from the plot option's encodings.
    internal partial class ParallelCoordinateSystemFactory<TPlotDefinition>
    {
        /// <summary>
        /// Each instance gets its own new EncodingDefinitionsBuilder, placed between the data
        /// builder and the legend builders in the base call.
        /// </summary>
        public ParallelCoordinateSystemFactory(TPlotDefinition definition, ISchema schema, PlotOption2 option, string coordinateSystemType, IPlotViewBuilder viewBuilder, IPlotDataBuilder dataBuilder, ILegendSymbolViewBuilder legendSymbolBuilder, ILegendAdopter legendAdopter)
            : base(definition, schema, option, coordinateSystemType, viewBuilder, dataBuilder, new EncodingDefinitionsBuilder(), legendSymbolBuilder, legendAdopter)
        {
        }
    }
}
