/*
 * A legend symbol builder that only passes its axis-extension flags to the base, with x off and y
 * on by default.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class StandardPluginBase : DefaultLegendSymbolViewBuilder
  {
    public StandardPluginBase(bool xAxisExtension = false, bool yAxisExtension = true) : base(xAxisExtension, yAxisExtension)
    {
    }
  }
}
