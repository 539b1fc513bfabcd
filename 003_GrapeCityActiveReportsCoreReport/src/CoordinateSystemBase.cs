/*
 * Gives the coordinate-system base a constructor that passes the plot definition, schema, option,
 * builders and optional default legend adopter unchanged to its base class.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract partial class CoordinateSystemBase<TPlotDefinition>
    {
        protected CoordinateSystemBase(TPlotDefinition definition, ISchema schema, PlotOption2 option, IPlotViewBuilder viewBuilder, IPlotDataBuilder dataBuilder, IEncodingsDefinitionBuilder<IEncodingsDefinitionSource> encodingsBuilder, ILegendSymbolViewBuilder symbolViewBuilder, ILegendAdopter defaultLegendAdopter = null)
            : base(definition, schema, option, viewBuilder, dataBuilder, encodingsBuilder, symbolViewBuilder, defaultLegendAdopter)
        {
        }
    }
}
