/*
 * Builds a radial sankey plot by handing the plot area, chart type and alignments to its base.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal partial class SankeyRadialPlot
  {
    public SankeyRadialPlot(IPlotAreaDefinition plotArea, string chartType, HAlign? hAlign, VAlign? vAlign)
      : base(plotArea, chartType, hAlign, vAlign)
    {
    }
  }
}
