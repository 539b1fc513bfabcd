/*
 * Default legend symbol builder: it creates a LegendSymbol bound to a plot definition and carries
 * a PlotConfigOption comparer configured from the constructor flags.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class DefaultLegendSymbolViewBuilder : ILegendSymbolViewBuilder
    {
        public DefaultLegendSymbolViewBuilder(bool compareSymbols = false, bool useSymbolStyle = true)
        {
            _plotConfigOptionUsageEqualityComparer = new PlotConfigOptionUsageEqualityComparer(compareSymbols, useSymbolStyle);
        }

        public IValueEquality<PlotConfigOption> _plotConfigOptionUsageEqualityComparer { get; private set; }

        /// <summary>
        /// Because this is virtual, a subclass can build a different symbol. This version passes
        /// null for both LegendSymbol constructor arguments and binds the plot definition
        /// afterwards.
        /// </summary>
        public virtual ILegendSymbol _buildLegendSymbolView(IPlotDefinition2 plotDefinition)
        {
            LegendSymbol symbol = new LegendSymbol(null, null);
            symbol._setPlotDefinition(plotDefinition);
            return symbol;
        }
    }
}
