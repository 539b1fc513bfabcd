/*
 * Overrides the coordinate-system type query for this generic Cartesian plot definition. It checks
 * HasStackedCategory, and both outcomes return an empty string.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal partial class CartesianCoordinatePlot<T> : PlotDefinitionBase<T>, ICartesianCoordinatePlot, ICartesianPlotDefinition, IPlotDefinition2, IChartPluginHost, IAxisProvider, IPlotProvider, ILegendOptionPickPolicyProvider, IPaletteColorProviderHost where T : IPlotDefinition
  {
    public override string _getCoordinateSystemType()
    {
      if (HasStackedCategory())
      {
        return "";
      }
      return "";
    }
  }
}
