/*
 * One stack of cartesian points: visibility, plot view, point list, top and bottom points, and a
 * sum.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  using System.Collections.Generic;

  internal interface IStackedSeries
  {
    bool _visible();

    ICartesianPlotView _plotView();

    List<ICartesianPointView> _points();

    ICartesianPointView Top();

    ICartesianPointView _bottom();

    double Sum();
  }
}
