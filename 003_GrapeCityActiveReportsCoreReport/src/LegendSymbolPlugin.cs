/*
 * A legend symbol builder that returns a LineLegendSymbolBase bound to the given plot definition.
 * By default its constructor turns x-axis extension off and y-axis extension on.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class LegendSymbolPlugin : DefaultLegendSymbolViewBuilder
	{
		public LegendSymbolPlugin(bool xAxisExtension = false, bool yAxisExtension = true):base(xAxisExtension, yAxisExtension)
		{
		}

		public override ILegendSymbol _buildLegendSymbolView(IPlotDefinition2 plot)
		{
      ILegendSymbol symbolView = new LineLegendSymbolBase(null);
      symbolView._setPlotDefinition(plot);
			return symbolView;
		}
	}
}
