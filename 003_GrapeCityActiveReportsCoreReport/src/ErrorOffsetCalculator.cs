/*
 * Produces symmetric error bars that apply one fixed offset on both sides of every valid value,
 * using a loaded constant until offset is set.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ErrorOffsetCalculator : IErrorBarCalculator
	{
		private double _defaultOffset;

		public ErrorOffsetCalculator()
		{
			_defaultOffset = ChartDataLoader.GetDoubleValue(50);
		}

		/// <summary>
		/// Returning false makes ErrorBarPoint._filter reject its points whenever this is the
		/// calculator it consults.
		/// </summary>
		public bool _replaceJoin()
		{
			return false;
		}

		public double? offset
		{
			set
			{
				// A null offset is ignored, and a negative one throws before the stored offset
				// changes.
				if (value.HasValue)
				{
					if (value < 0)
					{
						throw new ChartException2((ErrorCode)ChartDataLoader.GetIntValue(35), new object[] { value });
					}

					_defaultOffset = value.Value;
				}
			}
		}
		public List<IErrorBarValue> _calculate(List<double?> continuousValues)
		{
			// The output keeps one entry per input, so [1, null, 3] yields three entries with an
			// illegal placeholder in the middle; a null or empty list yields null.
			if (continuousValues != null && continuousValues.Count > 0)
			{
				var ret = new List<IErrorBarValue>();
				foreach (var continuousValue in continuousValues)
				{
					if (continuousValue == null || double.IsNaN(continuousValue.Value))
					{
						ret.Push(SeriesPoint._illegal());
					}
					else
					{
						ret.Push(SeriesPoint.From(new double?(_defaultOffset), new double?(_defaultOffset), continuousValue.Value));
					}
				}

				return ret;
			}

			return null;
		}
	}
}
