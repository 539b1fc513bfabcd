/*
 * Supplies legend symbols for trendlines by creating a LegendSymbolRenderer and binding it to the
 * plot definition before returning it; the two constructor flags, defaulting to false and true, go
 * unchanged to the base builder.
 */
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using GrapeCity.DataVisualization.Options;
using GrapeCity.ActiveReports.Core.Rdl;
using GrapeCity.ActiveReports.Data;
using GrapeCity.DataVisualization.TypeScript;
using GrapeCity.DataVisualization.Base;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class TrendlineLegendSymbolBuilder : DefaultLegendSymbolViewBuilder
    {
        public TrendlineLegendSymbolBuilder(bool a = false, bool b = true) : base(a, b)
        {
        }

        public override ILegendSymbol _buildLegendSymbolView(IPlotDefinition2 plotDefinition)
        {
            LegendSymbolRenderer symbol = new LegendSymbolRenderer();
            ((ILegendSymbol)symbol)._setPlotDefinition(plotDefinition);
            return symbol;
        }
    }
}
