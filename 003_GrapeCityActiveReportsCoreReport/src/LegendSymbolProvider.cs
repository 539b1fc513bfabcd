/*
 * Builds each legend symbol view as a PlainLegendSymbol created with null arguments and then bound
 * to the given plot definition; the constructor only forwards its two flags to the base builder.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Builds plain legend symbols for a plot.
    /// </summary>
    internal class LegendSymbolProvider : DefaultLegendSymbolViewBuilder
    {
        public LegendSymbolProvider(bool first = false, bool second = true) : base(first, second)
        {
        }

        public override ILegendSymbol _buildLegendSymbolView(IPlotDefinition2 plotDefinition)
        {
            PlainLegendSymbol symbol = new PlainLegendSymbol(null, null);
            symbol._setPlotDefinition(plotDefinition);
            return symbol;
        }
    }
}
