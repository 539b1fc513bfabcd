/*
 * Parallel plot view holding a list of visual views; it returns its data model, its series views
 * as an array and its axis views as a list.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  using System.Collections.Generic;

  internal interface IParallelPlotView : IPlotViewBase, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding
  {
    List<IView> _visualViews { get; }

    IParallelPlotDataModel _getParallelPlotDataModel();

    IParallelSeriesView[] _getParallelSeriesViews();

    List<IAxisView2> _getAxisViews();
  }
}
