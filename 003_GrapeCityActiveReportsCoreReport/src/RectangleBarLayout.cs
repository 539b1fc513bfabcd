/*
 * Supplies the identity rectangle layout to bar series views that report _isRectangleBar, and
 * returns null for every other element. Its interface query adds "cross" and otherwise defers to
 * the base, which answers "StackViewLayout".
 */
using GrapeCity.ActiveReports.Core.Data.DataEngine;
using GrapeCity.ActiveReports.Core.Drawing;
using GrapeCity.ActiveReports.Core.Internal;
using GrapeCity.ActiveReports.Core.ReportItems.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class RectangleBarLayout : BarViewLayoutBase, IViewLayoutBuilder, IInterfaceQuery
  {
    public IInterfaceQuery buildViewLayout(IElementView element)
    {
      var plotView = PlotViewConverter._toPlotView(element);

#pragma warning disable 252, 618
      if (plotView != null && plotView is IBarSeriesView)
#pragma warning restore 252, 618
      {

#pragma warning disable 252, 618
        if (((object)plotView as IBarSeriesView)._isRectangleBar())
#pragma warning restore 252, 618
        {
          return this;
        }
      }

      return null;
    }

    public override IInterfaceQuery queryInterface(string name)
    {

#pragma warning disable 252
      if (name == "cross")
#pragma warning restore 252
      {
        return this;
      }

      return base.queryInterface(name);
    }
  }
}
