/*
 * Rescales population variance by n / (n − 1), taking n from NumericSumAggregate over the same
 * values and selector.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// default variance Aggregate
	/// </summary>
	internal class VarianceAggregator : IValueAggregator
	{
		public static readonly VarianceAggregator _defaultAggregate = new VarianceAggregator();

		public AggregateValue _aggregate(List<object> values, IValueAccessor<AggregateValue> selector)
		{
			double n = (double)NumericSumAggregate._defaultAggregate._aggregate(values, selector);
			// For population variance 2 and n 4 the result is 2 × 4 / 3 ≈ 2.67; when n is at most
			// GetDoubleValue(1) the ratio is skipped and GetDoubleValue(0) returned.
			return (AggregateValue)(n <= ChartDataLoader.GetDoubleValue(1) ? ChartDataLoader.GetDoubleValue(0) : (double)PopulationVarianceAggregate._defaultAggregate._aggregate(values, selector) * n / (n - ChartDataLoader.GetDoubleValue(1)));
		}
	}
}
