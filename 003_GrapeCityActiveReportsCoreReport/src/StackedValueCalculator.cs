/*
 * Turns point values into stacked positions by keeping a running sum of absolute values for each
 * x-value index across the series, in list order. Each point stores the earlier series' sum as its
 * previous display value and the new sum as its display value.
 */
using GrapeCity.DataVisualization.Drawing;
using System.Collections.Generic;
using GrapeCity.ActiveReports.Expressions;
using System;
using System.Numerics;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class StackedValueCalculator : StackedSeriesPlot
	{
		protected override void AccumulateSeriesValues(List<ICartesianSeriesView> seriesViews, string xValue, string seriesName)
		{
			var previousValueMap = new IValueStore<System.Nullable<double>, System.Nullable<double>>();
			foreach (var seriesView in seriesViews)
			{
				foreach (var view in seriesView._filterPointViews())
				{
					System.Nullable<double> prevValue;

					var prevXValueIndex = view._getXValueIndex();

					prevValue = previousValueMap._get(prevXValueIndex);
					// Series values -3 then 5 at one index give display values 3 and 8, with
					// previous values null and 3.
					System.Nullable<double> newDisplayValue = MathHelper.abs(view._value());

					view._setPreviousDisplayValue(prevValue);
					if (prevValue != null)
					{
						newDisplayValue = prevValue + newDisplayValue;
					}
					previousValueMap._set(prevXValueIndex, newDisplayValue);
					view._setDisplayValue(newDisplayValue);
				}
			}
		}
	}
}
