/*
 * Creates an SjsLegendView for each itemized legend with the stored options. Legends of the Shape
 * type get no view (null).
 */
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class LegendViewFactory2 : LegendViewBase3
  {
    private readonly ILegendOptions _options;
    public LegendViewFactory2(ILegendOptions options) => _options = options;

    protected override ILegendView CreateLegendView(IPlotView2 plotView, IItemizedLegend legend)
    {
      return LegendTypeChecker._isType(legend, LegendType.Shape) ? null : new SjsLegendView(plotView, legend, _options);
    }
  }
}
