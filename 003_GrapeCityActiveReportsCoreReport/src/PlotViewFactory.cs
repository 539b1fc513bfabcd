/*
 * Creates the view for a plot. A BarChartView is built only when the definition is an
 * IAreaChartModel and the data is an ICartesianPlotDataModel; every other combination yields null.
 */
using GrapeCity.ActiveReports.Core.Data.DataEngine;
using GrapeCity.ActiveReports.Core.Data.Expressions;
using GrapeCity.ActiveReports.Core.Data.Expressions.Parser;
using GrapeCity.ActiveReports.Core.Drawing;
using GrapeCity.ActiveReports.Core.Internal.ReportItem;
using GrapeCity.ActiveReports.Core.Internal.Rendering;
using GrapeCity.ActiveReports.Core.Internal.Rendering.Capabilities;
using GrapeCity.ActiveReports.Core.Internal;
using GrapeCity.ActiveReports.Core.ReportItems.Chart;
using GrapeCity.ActiveReports.Core.Data;
using GrapeCity.ActiveReports.Core.Expressions;
using GrapeCity.ActiveReports.Core.Rendering.GdiPlus;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class PlotViewFactory : IPlotViewBuilder
  {
    public IPlotViewBase _buildPlotView(IPlotAreaView plotArea, IPlotDefinition2 definition, IPlotData data)
    {

#pragma warning disable 252
      if (definition is IAreaChartModel)
#pragma warning restore 252
      {

#pragma warning disable 252
        // A matching definition with data of another kind still falls through to null. The casts
        // below cannot fail, because both types were just tested.
        if (data is ICartesianPlotDataModel)
#pragma warning restore 252
        {

#pragma warning disable 252
          return new BarChartView<IPlotAreaView>(plotArea, (object)definition as IAreaChartModel, (object)data as ICartesianPlotDataModel);
#pragma warning restore 252
        }
      }

      return null;
    }
  }
}
