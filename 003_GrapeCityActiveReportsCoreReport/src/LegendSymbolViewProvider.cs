/*
 * Legend symbol builder that passes its two flags to the base builder. On each call it makes a new
 * CartesianPointLegendSymbol bound to the given plot definition.
 */
using GrapeCity.ActiveReports.Core.Internal.ReportItem;
using GrapeCity.ActiveReports.Core.Internal.Rendering;
using GrapeCity.ActiveReports.Core.Internal.Rendering.Capabilities;
using GrapeCity.ActiveReports.Core.Internal;
using GrapeCity.ActiveReports.Core.ReportItems.Chart;
using GrapeCity.ActiveReports.Core.Expressions;
using GrapeCity.ActiveReports.Core.Data;
using GrapeCity.ActiveReports.Core.Rendering.GdiPlus;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class LegendSymbolViewProvider : DefaultLegendSymbolViewBuilder
  {
    public LegendSymbolViewProvider(bool first = false, bool second = true)
      : base(first, second)
    {
    }

    public override ILegendSymbol _buildLegendSymbolView(IPlotDefinition2 definition)
    {

#pragma warning disable 252
      var symbol = new CartesianPointLegendSymbol();
#pragma warning restore 252
      ((ILegendSymbol)symbol)._setPlotDefinition(definition);
      // Each call returns a fresh symbol, so no symbol is shared between definitions.
      return symbol;
    }
  }
}
