/*
 * Splits the points of a stock series into legend slices: either one slice per stock value or one
 * slice for the whole encoding.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class OhlcPointGrouper : SeriesSlicer
  {
    protected override List<SeriesSlice> CreateSlices(List<ICartesianPointView> models, ICartesianSeriesView plot, IValueEncoding valueEncoding, bool splitStockFields)
    {
      var aggrAry = new List<SeriesSlice>();
      // Both the split flag and a stock field encoding are needed; otherwise a single slice is
      // named by the encoding identifier.
      if (splitStockFields && valueEncoding is IStockFieldDefinitions)
      {
        var aggrs = ArrayExtensions.asArray<StockDataPoint2>(models);
        // Creates four slices in the order High, Low, Open, Close, each keeping only the points
        // whose value is not NaN, so a point with a NaN Low still appears in the other three. The
        // names are the strings TrendlinePointExtractor.__getValue recognizes.
        var aggrRefs = new[] { new SeriesSlice(ArrayExtensions.asArray<ICartesianPointView>(ArrayExtensions.filter(aggrs, aggr => !DoubleHelper.isNaN(aggr.High))), "High", plot, false, false), new SeriesSlice(ArrayExtensions.asArray<ICartesianPointView>(ArrayExtensions.filter(aggrs, aggr => !DoubleHelper.isNaN(aggr.Low))), "Low", plot, false, false),
          new SeriesSlice(ArrayExtensions.asArray<ICartesianPointView>(ArrayExtensions.filter(aggrs, aggr => !DoubleHelper.isNaN(aggr.Open))), "Open", plot, false, false), new SeriesSlice(ArrayExtensions.asArray<ICartesianPointView>(ArrayExtensions.filter(aggrs, aggr => !DoubleHelper.isNaN(aggr.close))), "Close", plot, false, false) };


        ArrayExtensions.Push(aggrAry, aggrRefs);
      }
      else
      {
        ArrayExtensions.Push(aggrAry, new[] { new SeriesSlice(models, valueEncoding._getIdentifier(), plot, false, false) });
      }
      return aggrAry;
    }
  }
}
