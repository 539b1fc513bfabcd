/*
 * Produces a smoothed series. Its first point averages the first period samples and sits at the x
 * of the last of them, and each later point moves the running value toward the next sample.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GrapeCity.ActiveReports.Core.ReportItems.Chart;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class SimpleMovingAverage : PeriodicIndicatorBase
    {
        public SimpleMovingAverage(double? period) : base(period)
        {
        }
        public override IPointSeries Calculate(List<double> xs, List<double> ys)
        {
            if ((((xs != null ? 0 : 1) == 0) && ((ys != null ? 0 : 1) == 0)) && (xs.Count == ys.Count) && ((xs.Count == 0 ? 0 : 1) != 0))
            {
                double length;
                double? currentPeriod = period;
                { length = currentPeriod.Value; }
                // The window is clamped the same way as in the moving sum, and a non-positive
                // window yields an empty series.
                if (length > (((double)(xs.Count - 1))))
                {
                    {
                        length = (double)xs.Count - ChartDataLoader.GetDoubleValue(1);
                    }
                }
                if (length <= ChartDataLoader.GetDoubleValue(0))
                {
                    return new PointSeries2(new List<double>(), new List<double>());
                }
                var resultXs = new List<double>() { ArrayExtensions.Get(xs, length - ChartDataLoader.GetDoubleValue(1)) };
                var resultYs = new List<double>() { ComputeAverage(ys, length) };
                double value = ArrayExtensions.Get(resultYs, 0);
                for(double index = length; index < (xs.Count); index += ChartDataLoader.GetDoubleValue(1))
                {
                    // Each step adds the difference to the new sample divided by index plus a
                    // loaded constant, so the step shrinks as index grows and no sample is ever
                    // taken back out of the running value.
                    value += (ArrayExtensions.Get(ys, index) - value) / (index + ChartDataLoader.GetDoubleValue(1));
                    ArrayExtensions.Push(resultXs, ArrayExtensions.Get(xs, index));
                    ArrayExtensions.Push(resultYs, value);
                }
                return new PointSeries2(resultXs, resultYs);
            }
            return new PointSeries2(new List<double>(), new List<double>());
        }
        /// <summary>
        /// Sums values while i stays below length, which covers the next whole number of items for
        /// a fractional length, then divides by length itself.
        /// </summary>
        private double ComputeAverage(List<double> values, double length)
        {
            double total = ChartDataLoader.GetDoubleValue(0);
            for(int i=0;i< (length);i++)
            {
                total += ArrayExtensions.Get(values, i);
            }
            return total / length;
        }
    }
}
