/*
 * Folds the selected values into a running sum of squares via AggregateHelper._reduce. It follows
 * the same type checks and seed as the plain sum, but squares the numbers.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// default sum of squares Aggregate
	/// </summary>
	internal class SumOfSquaresAggregator : IValueAggregator
	{
		public static readonly SumOfSquaresAggregator _defaultAggregate = new SumOfSquaresAggregator();

		public AggregateValue _aggregate(List<object> values, IValueAccessor<AggregateValue> selector)
		{
			return (AggregateValue)AggregateHelper._reduce<double?>(values, selector, new ValueAccumulator<double?>((double? result, AggregateValue value) =>
			{
				if (DoubleHelper.TypeOf(value) == TextResources.DecodeText("", 62467))
				{
					if (!DoubleHelper.isNaN((double)value))
					{
						// A value of 3 adds 9 to the total; NaN values are skipped.
						return new double?(result.Value + (double)value * (double)value);
					}
				}
				if (DoubleHelper.TypeOf(value) == TextResources.DecodeText("", 63659))
				{
					if (DataValueConverter.ToBoolean(value))
					{
						// A true value adds GetDoubleValue(1) as is, not squared, the same amount
						// the plain sum adds.
						return new double?(result.Value + ChartDataLoader.GetDoubleValue(1));
					}
				}
				return result;
			}), new double?(ChartDataLoader.GetDoubleValue(0)));
		}
	}
}
