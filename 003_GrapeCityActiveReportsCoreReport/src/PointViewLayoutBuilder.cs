/*
 * Supplies the identity point layout to bar series views whose plot uses a polygonal or radial
 * axis mode. It adds "isXYAxisOrRadarAxis" to the names it answers.
 */
using GrapeCity.ActiveReports.Core.Data.DataEngine;
using GrapeCity.ActiveReports.Core.Drawing;
using GrapeCity.ActiveReports.Core.Internal;
using GrapeCity.ActiveReports.Core.ReportItems.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class PointViewLayoutBuilder : PointViewLayoutBase, IViewLayoutBuilder, IInterfaceQuery
  {
    public IInterfaceQuery buildViewLayout(IElementView element)
    {
      var plotView = PlotViewConverter._toPlotView(element);

#pragma warning disable 252, 618
      if (plotView != null && plotView is IBarSeriesView)
#pragma warning restore 252, 618
      {
        var axisMode = ((object)plotView as IBarSeriesView)._getCartesianPlotDefinition()._getAxisMode();

        // Other axis modes, including Cartesian, and elements that are not bar series views get
        // null.
        switch (axisMode)
        {
          case GrapeCity.DataVisualization.Options.AxisMode.Polygonal:
            return this;

          case GrapeCity.DataVisualization.Options.AxisMode.Radial:
            return this;

          default:
            break;
        }
      }

      return null;
    }

    public override IInterfaceQuery queryInterface(string name)
    {

#pragma warning disable 252
      if (name == "isXYAxisOrRadarAxis")
#pragma warning restore 252
      {
        return this;
      }

      // Unknown names fall back to the base, which still answers "PointViewLayout".
      return base.queryInterface(name);
    }
  }
}
