/*
 * Builds per-point error bars from configured data. It uses an explicit errorValues list consumed
 * in order; failing that, an aggregate of errorField over each point's data slices; and a loaded
 * constant as fallback whenever neither yields a number. Only _calculateBy produces results, since
 * _calculate returns null, and a shared _index cursor ties list entries to valid points in
 * sequence.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal sealed class ErrorValueCalculator : IErrorBarCalculator
	{
		private readonly IErrorBarConfig _config;
		private double _index;

		public ErrorValueCalculator(IErrorBarConfig config)
		{
			_config = config;
			_index = 0;
		}

		public bool _replaceJoin()
		{
			return true;
		}

		private double? _getErrorValue(ICartesianPointView a, ICartesianPlotView b, bool positive)
		{
			IErrorBarConfig d = _config;
			if (d.errorValues != null)
			{
				List<IErrorValues> e = d.errorValues;
				// Once the cursor passes the end of errorValues, every remaining bar gets the
				// fallback constant.
				if (!(_index < e.Count))
				{
					return new double?(ChartDataLoader.GetDoubleValue(2));
				}

				if (positive)
				{
					return e.Get(_index).positive;
				}

				// Only the negative read advances the cursor, so callers must read the positive
				// value before the negative one for the same point.
				double data = _index;
				ErrorValueCalculator calc = this;
				calc._index = data + 1;
				return e.Get(data).negative;
			}

			if (d.errorField == null)
			{
				return new double?(ChartDataLoader.GetDoubleValue(2));
			}

			IFieldDefinition field = b._getDefinition()._dataSchema._fields.GetOrDefault(d.errorField);
			if (field == null)
			{
				return new double?(ChartDataLoader.GetDoubleValue(2));
			}

			int? maxGroup = default(int?);
			// With the default aggregate, maxGroup is 1; any other aggregate passes null.
			if (d.aggregate == default(Aggregate))
			{
				maxGroup = new int?(1);
			}

			AggregateValue aggValue = OptionsAggregator._defaultAggregate._aggregate(a._dataSlices, field, d.aggregate, maxGroup);
			if (!(aggValue == null) && DataValueConverter.IsNumberValue(aggValue) && !(double.IsNaN((double)aggValue)))
			{
				return new double?((double)aggValue);
			}

			return new double?(ChartDataLoader.GetDoubleValue(2));
		}

		public List<IErrorBarValue> _calculate(List<double?> continuousValues)
		{
			return null;
		}

		public List<IErrorBarValue> _calculateBy(List<double?> continuousValues, List<ICartesianPointView> slices, ICartesianPlotView plotView)
		{
			if (continuousValues != null && continuousValues.Count > 0)
			{
				var ret = new List<IErrorBarValue>();
				// The cursor restarts on each call and advances only for valid points: with values
				// [5, NaN, 7] and two errorValues entries, point 0 uses entry 0, point 1 is
				// illegal and point 2 uses entry 1.
				_index = 0;
				for (int i = 0; i < continuousValues.Count; i++)
				{
					IErrorBarValue point = null;
					// slices must be at least as long as continuousValues, because each index is
					// read from both lists.
					ICartesianPointView slice = slices.Get(i);
					double? continuousValue = continuousValues.Get(i);
					if (!continuousValue.HasValue || DoubleHelper.isNaN(continuousValues.Get(i)))
					{
						point = SeriesPoint._illegal();
					}
					else
					{
						var positive = _getErrorValue(slice, plotView, true);
						var negative = _getErrorValue(slice, plotView, false);
						continuousValue = continuousValues.Get(i);
						point = SeriesPoint.From(positive, negative, continuousValue.Value);
					}

					ret.Push(point);
				}

				return ret;
			}

			return null;
		}
	}
}
