/*
 * Computes an exponentially smoothed copy of a y series: each output point keeps its x, and its y
 * blends the new sample with the previous smoothed value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class ExponentialMovingAverage : PeriodicIndicatorBase
    {
        public ExponentialMovingAverage() : base(default(double?))
        {
        }
        public override IPointSeries Calculate(List<double> xs, List<double> ys)
        {
            // Returns an empty series unless both lists exist, have equal length and hold at least
            // one point.
            if ((((xs != null ? 0 : 1) == 0) && ((ys != null ? 0 : 1) == 0)) && xs.Count == ys.Count && ((xs.Count == 0 ? 0 : 1) != 0))
            {
                // The smoothing factor is a loaded constant divided by the point count plus
                // another loaded constant, so it depends on how many points arrive; the inherited
                // period is not read.
                double smoothing = ChartDataLoader.GetDoubleValue(16) / (xs.Count + ChartDataLoader.GetDoubleValue(1));
                var resultXs = new List<double>() { ArrayExtensions.Get(xs, 0) };
                var resultYs = new List<double>() { ArrayExtensions.Get(ys, 0) };
                // The first sample seeds both the output and the running value, which each loop
                // step then updates in place.
                double value = ArrayExtensions.Get(ys, 0);
                for (int index = ChartDataLoader.GetIntValue(1); index < (xs.Count); index += ChartDataLoader.GetIntValue(1))
                {
                    value = smoothing * ArrayExtensions.Get(ys, index) + (ChartDataLoader.GetDoubleValue(1) - smoothing) * value;
                    ArrayExtensions.Push(resultXs, ArrayExtensions.Get(xs, index));
                    ArrayExtensions.Push(resultYs, value);
                }
                return new PointSeries2(resultXs, resultYs);
            }
            return new PointSeries2(new List<double>(), new List<double>());
        }
    }
}
