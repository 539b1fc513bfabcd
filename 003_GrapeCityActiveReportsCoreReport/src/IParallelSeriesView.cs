/*
 * View of one parallel series that reaches its data model, plot view and point views, reports
 * whether it has a selected point view, and gives its internal marker style.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface IParallelSeriesView : ISeriesPointView, IView, IInterfaceQuery, IHoverable, ISelectable, IIdentifiable, IConditionalFormattingHost, IElementView, IChartBinding
  {
    IParallelSeriesDataModel _getParallelSeriesDataModel();

    IParallelPlotView _getParallelPlotView();

    IParallelPointView[] _getParallelPointViews();

    bool _hasSelectedPointView();

    IMarkerStyle _internalStyle();
  }
}
