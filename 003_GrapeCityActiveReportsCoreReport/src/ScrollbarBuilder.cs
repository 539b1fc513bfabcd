/*
 * Creates one scrollbar through the factory, ranged from 0 over the plot area's extent and from 0
 * over the chart area's size in that direction. If one is created, it is placed as a strip of
 * thickness hw inside the plot area: along the bottom edge for Horizontal, and along the right
 * edge for any other orientation.
 */
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
internal class ScrollbarBuilder
  {
  public static IScrollbar _buildScrollbar(Orientation orientation, IRectangle plotAreaBounds, ISize chartAreaSize, IZoomButtonFactory owner)
    {
    double hw = ChartDataLoader.GetDoubleValue(49);
    if (orientation == Orientation.Horizontal)
      {

      IScrollbar hScrollbar = owner._createScrollbar(orientation, 0, plotAreaBounds.width, 0, chartAreaSize.width);

      if (hScrollbar != null)
        {
        hScrollbar._bounds = new Rectangle(plotAreaBounds.Left, plotAreaBounds.bottom - hw, plotAreaBounds.width, hw);
        }

      return hScrollbar;
      }

    IScrollbar vScrollbar = owner._createScrollbar(orientation, 0, plotAreaBounds.height, 0, chartAreaSize.height);

    if (vScrollbar != null)
      {
      vScrollbar._bounds = new Rectangle(plotAreaBounds.right - hw, plotAreaBounds.Top, hw, plotAreaBounds.height);
      }

    return vScrollbar;
    }
  }
}
