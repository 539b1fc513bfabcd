/*
 * Counts a cartesian plot's series views by traversing its group views and adding each group's
 * count to one shared accumulator.
 */
using System;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SeriesViewCounter
    {
        public static int _calculateSeriesViewCount(ICartesianPlotView plotView)
        {
            CountAccumulator accumulator = new CountAccumulator();
            // The accumulator is passed in as the holder this lambda increments for each visited
            // group.
            plotView._traverseCartesianGroupView<IIndexHolder>((ICartesianGroupView groupView, IIndexHolder holder) => holder.Index += groupView._getCartesianSeriesViewCount(), accumulator);
            return accumulator.Index;
        }
    }
}
