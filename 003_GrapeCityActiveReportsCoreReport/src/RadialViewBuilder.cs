/*
 * Factory that wraps each plot view and definition pair in a new RadialSystemView, reached through
 * the shared _viewBuilder instance.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class RadialViewBuilder : ICoordinateSystemViewBuilder
  {
    public ICoordinateSystemView _buildCoordinateSystemView(IPlotView plotView, ICoordinateSystemDefinition definition)
    {
      return new RadialSystemView(plotView, definition);
    }
    public static readonly RadialViewBuilder _viewBuilder = new RadialViewBuilder();
  }
}
