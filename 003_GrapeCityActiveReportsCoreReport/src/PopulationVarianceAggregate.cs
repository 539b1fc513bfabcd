/*
 * Divides the SumOfSquaresAggregator result by the qualifying-value count from NumericSumAggregate
 * and subtracts the square of the ReciprocalMeanAggregate result. When the count is at most
 * ChartDataLoader.GetDoubleValue(1), it returns GetDoubleValue(0) without further passes. Each
 * helper walks the items again, so the accessor must return the same value for an item on every
 * call.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PopulationVarianceAggregate : IValueAggregator
    {
        public AggregateValue _aggregate(List<object> items, IValueAccessor<AggregateValue> accessor)
        {
            var count = (double) NumericSumAggregate._defaultAggregate._aggregate(items, accessor);
            if (count <= ChartDataLoader.GetDoubleValue(1))
            {
                return (AggregateValue) ChartDataLoader.GetDoubleValue(0);
            }

            var mean = (double) ReciprocalMeanAggregate._defaultAggregate._aggregate(items, accessor);
            var sumOfSquares = (double) SumOfSquaresAggregator._defaultAggregate._aggregate(items, accessor);
            return (AggregateValue) (sumOfSquares / count - mean * mean);
        }

        public static readonly PopulationVarianceAggregate _defaultAggregate = new PopulationVarianceAggregate();
    }
}
