/*
 * Narrows a generic element view to one of four chart view interfaces. Each method first asks the
 * view's queryInterface for a fixed identifier and returns null when it answers null; otherwise it
 * casts with as, which also yields null if the object lacks the C# interface.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class PlotViewConverter
  {
    public static IPlotModel _toPlotModel(IElementView view)
    {
      // The view must be non-null, since queryInterface is called on it directly.
      if ((view.queryInterface("SOLDENIX.ActiveReports.Core.ReportItems.Chart.I.czj") != null ? 1 : 0) == 0)
        return (IPlotModel) null;
      return view as IPlotModel;
    }

    public static IPlotViewBase _toPlotView(IElementView view)
    {
      if ((view.queryInterface("SOLDENIX.ActiveReports.Core.ReportItems.Chart.I.dmw") != null ? 1 : 0) == 0)
        return (IPlotViewBase) null;
      return view as IPlotViewBase;
    }

    public static ISeriesPointView _toSeriesView(IElementView view)
    {
      if ((view.queryInterface("SOLDENIX.ActiveReports.Core.ReportItems.Chart.I.dnn") != null ? 1 : 0) == 0)
        return (ISeriesPointView) null;
      return view as ISeriesPointView;
    }

    public static IChartPointView _toPointView(IElementView view)
    {
      if ((view.queryInterface("SOLDENIX.ActiveReports.Core.ReportItems.Chart.I.dnh") != null ? 1 : 0) == 0)
        return (IChartPointView) null;
      return view as IChartPointView;
    }
  }
}
