/*
 * Computes one aggregate of a field over the items of an indexed data source, optionally over only
 * the leading items. For date fields under two specific aggregate kinds, it turns a numeric result
 * into a ScriptDate. PivotQuery calls it through the shared _defaultAggregate instance.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Data;
using GrapeCity.DataVisualization.Options;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class AggregateCalculator2
	{
		public AggregateValue _aggregate(IAggregator aggregator, IndexedDataSource dataSlices, IFieldDefinition dataField, DataVisualization.Options.Aggregate aggregate, int? values = null)
		{
			if (dataField == null)
				return null;
			var items = dataSlices != null ? dataSlices._items : new List<object>();
			// When values is set and no larger than the item count, only the first values items
			// count, so 2 with 5 items keeps items 0 and 1; a larger value uses them all.
			if (values.HasValue && (values.Value <= items.Count))
			{
				items = ArrayExtensions.slice(items, 0, values.Value);
			}

			var info = new FieldValueAccessor(DataFieldValueConverter._getDataField(dataField));

			AggregateValue value = aggregator._aggregate(aggregate, items, info);
			if ((aggregate == (DataVisualization.Options.Aggregate)ChartDataLoader.GetIntValue(21)
				|| aggregate == (DataVisualization.Options.Aggregate)ChartDataLoader.GetIntValue(27))
				&& dataField is IDateFieldDefinition)
			{
				if (value != null)
				{
					if (DoubleHelper.TypeOf(value) == "number")
					{
						if (!DoubleHelper.isNaN(value))
						{
							return new ScriptDate((double)value, null);
						}
					}
				}
			}
			return value;
		}

		public static readonly AggregateCalculator2 _defaultAggregate = new AggregateCalculator2();
	}
}
