/*
 * Legend symbol builder whose symbols are always a BoxLegendSymbol bound to the given plot
 * definition, whatever the plot type.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class LegendSymbolBuilder : DefaultLegendSymbolViewBuilder
	{
		public LegendSymbolBuilder(bool firstFlag = false, bool secondFlag = true)
			: base(firstFlag, secondFlag)
		{
		}
		public override ILegendSymbol _buildLegendSymbolView(IPlotDefinition2 plotDefinition)
		{
			BoxLegendSymbol symbol = new BoxLegendSymbol(ChartDataLoader.GetIntValue(0) != 0, null, null);
			((ILegendSymbol)symbol)._setPlotDefinition(plotDefinition);
			return symbol;
		}
	}
}
