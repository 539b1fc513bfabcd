/*
 * One point of a parallel series. It ties a series, a category value and a dimension value to a
 * filterable slice view over the row's value store. During construction it also writes the point's
 * raw value into the view's value dictionary, under the string form of the category value.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ParallelPoint : FilterableSliceView, IParallelPointDataModel, IDataPoint, IDataItemsHost, IInterfaceQuery
	{
		private readonly IParallelSeriesDataModel series;

		private readonly ICategoryValue categoryValue;

		private readonly IDimensionValue value;

		public ParallelPoint(IParallelSeriesDataModel a, ISlice b, ICategoryValue c, IDimensionValue d, IValueStore<string, AggregateValue> e) : base(b, e)
		{
			this.series = a;
			this.categoryValue = c;
			this.value = d;
			this.StoreItemValue();
		}

		protected void StoreItemValue()
		{
			ICategoryValue categoryValue = this.categoryValue;
			IDimensionValue dimensionValue = this.value;
			// When either the category value or the dimension value is null, nothing is written.
			if (categoryValue._getValue() != null && dimensionValue != null)
			{
				Dictionary<string, AggregateValue> values = this.Values();
				DictionaryExtensions.SetEntry<string, AggregateValue>(values, categoryValue._getValue().toString(), dimensionValue.rawValue);
			}
		}

		public IParallelSeriesDataModel _getSeries()
		{
			return this.series;
		}

		public ICategoryValue _getCategoryValue()
		{
			return this.categoryValue;
		}

		public IDimensionValue _getValue()
		{
			return this.value;
		}
	}
}
