/*
 * Sums the selected values through AggregateHelper._reduce, starting from
 * ChartDataLoader.GetDoubleValue(0). Values passing the first type check add themselves unless
 * NaN, and values passing the second add GetDoubleValue(1) when they convert to true.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// default sum Aggregate
	/// </summary>
	internal class SumAggregator : IValueAggregator
	{
		public static readonly SumAggregator _defaultAggregate = new SumAggregator();

		public AggregateValue _aggregate(List<object> values, IValueAccessor<AggregateValue> selector)
		{
			return (AggregateValue)AggregateHelper._reduce<double?>(values, selector, new ValueAccumulator<double?>((double? result, AggregateValue value) =>
			{
				if (DoubleHelper.TypeOf(value) == TextResources.DecodeText("", 58466))
				{
					// NaN values are skipped so they cannot turn the whole total into NaN.
					if (!DoubleHelper.isNaN((double)value))
					{
						return new double?(result.Value + (double)value);
					}
				}
				if (DoubleHelper.TypeOf(value) == TextResources.DecodeText("", 58514))
				{
					if (DataValueConverter.ToBoolean(value))
					{
						return new double?(result.Value + ChartDataLoader.GetDoubleValue(1));
					}
				}
				// Other types, NaN numbers and false values all leave the running total as it was.
				return result;
			}), new double?(ChartDataLoader.GetDoubleValue(0)));
		}
	}
}
