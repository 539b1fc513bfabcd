using System.Collections;
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart
{
  /// <summary>
  /// The data points of a plot by series and category; a cell without a point holds null.
  /// Enumerates series by series, each across the categories.
  /// </summary>
  public class CategorizedPoints : IPointCollection<IPlotDataPoint>
  {
    private readonly IPlotDataPoint[,] points;

    public CategorizedPoints(int seriesCount, int categoryCount)
    {
      points = new IPlotDataPoint[seriesCount, categoryCount];
    }

    public int SeriesCount => points.GetLength(0);

    public int CategoryCount => points.GetLength(1);

    public IPlotDataPoint this[int series, int category]
    {
      get => points[series, category];
      set => points[series, category] = value;
    }

    public IEnumerator<IPlotDataPoint> GetEnumerator()
    {
      for (int series = 0; series < SeriesCount; series++)
        for (int category = 0; category < CategoryCount; category++)
          yield return points[series, category];
    }

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
  }
}
