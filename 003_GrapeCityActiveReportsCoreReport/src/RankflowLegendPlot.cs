/*
 * Builds the legend symbols for rankflow plots as cartesian point symbols bound to the given plot
 * definition, and passes both constructor flags to the base builder.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class RankflowLegendPlot : DefaultLegendSymbolViewBuilder
    {
        public RankflowLegendPlot(bool firstOption = false, bool secondOption = true) : base(firstOption, secondOption)
        {
        }

        public override ILegendSymbol _buildLegendSymbolView(IPlotDefinition2 plotDefinition)
        {
            var symbol = new CartesianPointLegendSymbol();
            symbol._setPlotDefinition(plotDefinition);
            return symbol;
        }
    }

}
