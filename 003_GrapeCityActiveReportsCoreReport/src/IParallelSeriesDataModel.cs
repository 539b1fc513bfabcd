/*
 * One parallel series' data, keyed by an aggregate value: its value encoding, point list, plot,
 * detail key provider and series style, a nulls flag, and a gradient color scale that can be read
 * and replaced.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  using System.Collections.Generic;

  internal interface IParallelSeriesDataModel : IPointsView, IDataItemsHost, IInterfaceQuery, IKeyed<AggregateValue>
  {
    IValueEncoding _getValueDefinition();

    List<IParallelPointDataModel> _getParallelPoints();

    bool _isNulls();

    IParallelPlotDataModel _getParallelPlot();

    IPointKeyProvider _getDetailValue();

    IColorScale _getGradientColorScale();

    void _setGradientColorScale(IColorScale colorScale);

    SeriesStyle _getSeriesStyle();
  }
}
