/*
 * Computes an aggregate over a list of values, mapping each through the selector first when one is
 * given. For two specific aggregate codes it checks two early exits: null when no selected value
 * is non-null, and GetDoubleValue(2) when every value passes the NaN test. Otherwise, and for
 * every other aggregate, it delegates to the function AggregateFunctionRegistry holds for that
 * aggregate, and throws ChartFormatException if none is registered.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Default Aggregator
	/// </summary>
	internal class AggregateCalculator : IAggregator
	{
		/* public static fields */
		public static readonly AggregateCalculator _defaultAggregator = new AggregateCalculator();

		public AggregateValue _aggregate(GrapeCity.DataVisualization.Options.Aggregate aggregate, List<object> values, IValueAccessor<AggregateValue> selector = null)
		{
			if ((int)aggregate == ChartDataLoader.GetIntValue(1) || (int)aggregate == ChartDataLoader.GetIntValue(14))
			{
				bool noValue = (ChartDataLoader.GetIntValue(1) != 0);
				foreach (object value in values)
				{
					// The first non-null selected value clears noValue and stops the scan; on an
					// empty list the flag keeps its initial value.
					if ((selector != null ? selector._getValue(value) : value) != null)
					{
						noValue = (ChartDataLoader.GetIntValue(0) != 0);
						break;
					}
				}

				if (noValue)
				{
					return null;
				}

				bool isNaN = (ChartDataLoader.GetIntValue(1) != 0);

				foreach (object value in values)
				{
					object v = (selector != null ? selector._getValue(value) : value);
					// The NaN result survives only if every value is non-null, of the checked type
					// and NaN; one null, other-typed or real number clears it.
					if (v == null || DoubleHelper.TypeOf(v) != TextResources.DecodeText("", 57666) || !DoubleHelper.isNaN(v))
					{
						isNaN = (ChartDataLoader.GetIntValue(0) != 0);
						break;
					}
				}

				if (isNaN)
				{
					return (AggregateValue)ChartDataLoader.GetDoubleValue(2);
				}
			}

			IValueAggregator aggregateFunction = AggregateFunctionRegistry._defaultAggregateFunctions._getAggregateFunction(aggregate);

			if (aggregateFunction != null)
			{
				return aggregateFunction._aggregate(values, selector);
			}

			// The unsupported aggregate is passed as the error's argument.
			throw new ChartFormatException((GrapeCity.DataVisualization.Chart.ErrorCode)ChartDataLoader.GetIntValue(27), new object[] { aggregate });
		}
	}
}
