/*
 * Turns a series slice of stock points into trendline input: parallel X and Y value lists plus the
 * point views they came from, with Y read from the stock field named by valueField.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class TrendlinePointExtractor
  {
    public static ITrendlineData extract(ICartesianPlotView plot, SeriesSlice modelRef, string valueField)
    {
      List<double?> ys;
      List<double?> xs;
      List<ICartesianPointView> pointViews;
      var points = ArrayExtensions.asArray<IStockPointView>(modelRef._pointViews());
      // No points gives null rather than an empty data item.
      if (points == null || points.Count == 0)
      {
        return null;
      }


      xs = new List<double?>();
      ys = new List<double?>();
      pointViews = new List<ICartesianPointView>();
      foreach (var point in points)
      {
        // Filtered points and points with no value are dropped before any list is filled, so the
        // three lists stay the same length and index-aligned.
        if (point._isFiltered()) continue;
        double? value = __getValue(plot, point, valueField);

        if (!value.HasValue)
        {
          continue;
        }
        ArrayExtensions.Push(xs, new double?[] { TrendlineDataExtractor.getAxisXValue(point) });
        ArrayExtensions.Push(ys, new double?[] { value });
        ArrayExtensions.Push(pointViews, new ICartesianPointView[] { point });
      }

      ITrendlineData result = new TrendlineDataItem();
      result.XValues = xs;
      result.YValues = ys;
      result.points = pointViews;
      return result;
    }

    private static double? __getValue(ICartesianPlotView plot, IStockPointView point, string valueField)
    {
      double? value = null;
      // An unknown field name leaves the value null.
      if (valueField == "High")
      {
        value = point.High;
      }
      else if (valueField == "Low")
      {
        value = point.Low;
      }
      else if (valueField == "Open")
      {
        value = point.Open;
      }
      else if (valueField == "Close")
      {
        value = point.close;
      }

      // With ShowNulls.Zeros a missing value becomes 0, so the point is kept at Y = 0; an
      // unrecognized field then makes every point 0.
      if (!value.HasValue && plot._showNulls() == ShowNulls.Zeros)
      {
        value = 0;
      }
      return value;
    }
  }
}
