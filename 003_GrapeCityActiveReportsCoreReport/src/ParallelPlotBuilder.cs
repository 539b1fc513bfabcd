/*
 * Builds the series of a parallel plot from a data source when the value encoding is a set of
 * fields. _initialize turns each field into a category value and queries the source, with one
 * optional detail field used for grouping and sorting. It then makes one DetailParallelSeries per
 * qualifying slice, with one ParallelPoint per category value. The categoryValues and seriesList
 * fields are replaced on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ParallelPlotBuilder : ParallelPlotBase2<IFieldEncodingDefinition>
	{
		public ParallelPlotBuilder(IDataSource a, IPlotDataModel b, IFieldEncodingDefinition c) : base(a, b, c)
		{
		}

		public override void _initialize()
		{
			IDataSource dataSource = this.sourceData;
			// The query builder comes from the default registry over this source and the plot's
			// plugin collection, and it is used once, below.
			IQueryBuilder a = QueryBuilderRegistry._defaultBuildInQueryBuilders()._dataSourceQuery(dataSource, null, this._definition()._pluginCollection);
			this.categoryValues = ArrayExtensions.toArray<ICategoryValue>(this.CreateDataFields(dataSource, this.seriesDefinition));
			List<DataFieldSpec> list = new List<DataFieldSpec>();
			ICategoryValue[] array = this.categoryValues;
			for (int i = ChartDataLoader.GetIntValue(0); i < array.Length; i += ChartDataLoader.GetIntValue(1))
			{
				ICategoryValue categoryValue = array[i];
				list.Add(new DataFieldSpec(categoryValue._getDataFieldDefinition()));
			}
			List<SortSpec> list2 = new List<SortSpec>();
			ISingleFieldDetailEncoding[] array3 = ((IPlotDataModel)this._definition())._getDetailDefinitions();
			ISingleFieldDetailEncoding detailEncodingDefinition = null;
			// A detail field is used only when the plot has exactly the loader-supplied number of
			// detail definitions and the entry at the loader-supplied index is non-null. That
			// field is then selected and also drives the sort order.
			if (array3.Length == ChartDataLoader.GetIntValue(1) && ArrayExtensions.Get<ISingleFieldDetailEncoding>(array3, ChartDataLoader.GetIntValue(0)) != null)
			{
				ISingleFieldDetailEncoding detailEncodingDefinition2 = ArrayExtensions.Get<ISingleFieldDetailEncoding>(array3, ChartDataLoader.GetIntValue(0));
				detailEncodingDefinition = detailEncodingDefinition2;
				list.Add(new DataFieldSpec(detailEncodingDefinition2._dataFieldDefinition));
				list2.Add(new SortSpec(detailEncodingDefinition2._sortDefinition, detailEncodingDefinition2._dataFieldDefinition));
			}
			List<DataFieldFilter> list3 = new List<DataFieldFilter>();
			// When exclude-nulls is set on the series encoding, one filter covers all of its
			// fields using the shared value filter.
			if (this.seriesDefinition._excludeNulls)
			{
				List<IDataFieldDefinition> fields = ArrayExtensions.asArray<IDataFieldDefinition>(this.seriesDefinition._getFieldDefinitions());
				list3.Add(new DataFieldFilter(fields, FilterDefinition._valueFilter));
			}
			List<AggregateDefinition> list4 = new List<AggregateDefinition>();
			list4.AddRange(this.CollectTooltipFields());
			list4.AddRange(this.CollectFieldDefinitions());
			list4.AddRange(this.CollectTextFields());
			// Filter, order, select and aggregate are chained and then run by query(). Each
			// returned item carries its grouped row values and its data slices.
			List<IDataSliceSource> list5 = a.filter(list3).orderBy(list2).select(list).aggregate(list4).query().items;
			List<IParallelSeriesDataModel> list6 = new List<IParallelSeriesDataModel>();
			foreach (IDataSliceSource dataSlice in list5)
			{
				if (dataSlice._dataSlices._length > ChartDataLoader.GetDoubleValue(0))
				{
					IPointKeyProvider pointKey = null;
					if (detailEncodingDefinition != null)
					{
						// The detail value read from this slice's row becomes the series key,
						// which the series constructor matches against the configured series
						// styles.
						AggregateValue im = dataSlice.Item._get(detailEncodingDefinition._dataFieldDefinition._dataField._name);
						pointKey = new DetailPointKey(detailEncodingDefinition, im);
					}
					IParallelSeriesDataModel series = this.CreateSeries(dataSlice._dataSlices, this.seriesDefinition, pointKey);
					List<IParallelPointDataModel> list7 = new List<IParallelPointDataModel>();
					foreach (ICategoryValue categoryValue2 in this.categoryValues)
					{
						// Each category reads its field's value from the same row, so one row
						// yields at most one point per category. Null points from CreatePoint are
						// skipped.
						AggregateValue im2 = dataSlice.Item._get(categoryValue2._getDataFieldDefinition()._dataField._name);
						IParallelPointDataModel point = this.CreatePoint(dataSlice._dataSlices, series, categoryValue2, new DataValueItem(im2, null, null), dataSlice.Item);
						if (point != null)
						{
							list7.Add(point);
						}
					}
					// Series without points are dropped. Points are attached before the null check
					// because _isNulls inspects them, and a series is also dropped when the detail
					// field excludes nulls and _isNulls reports the series as null.
					if (list7.Count > ChartDataLoader.GetIntValue(0))
					{
						series._getParallelPoints().AddRange(list7);
						if (detailEncodingDefinition != null)
						{
							if (!detailEncodingDefinition._excludeNulls || !series._isNulls())
							{
								list6.Add(series);
							}
						}
						else
						{
							list6.Add(series);
						}
					}
				}
			}
			this.seriesList = list6.ToArray();
		}

		/// <summary>
		/// Wraps each field definition in a ParallelCategoryValue whose value is the field name and
		/// whose index is the list count at the moment it is added, so the indexes follow the order
		/// in which fields are added.
		/// </summary>
		protected List<ICategoryValue> CreateDataFields(IDataSource a, IFieldEncodingDefinition b)
		{
			List<ICategoryValue> list = new List<ICategoryValue>();
			IDataFieldDefinition[] array = b._getFieldDefinitions();
			for (int i = ChartDataLoader.GetIntValue(0); i < array.Length; i += ChartDataLoader.GetIntValue(1))
			{
				IDataFieldDefinition fieldDefinition = array[i];
				list.Add(new ParallelCategoryValue(DataValueConverter.FromObject(fieldDefinition._dataField._name), fieldDefinition._label, fieldDefinition, list.Count));
			}
			return list;
		}

		protected IParallelPointDataModel CreatePoint(ISlice a, IParallelSeriesDataModel b, ICategoryValue c, IDimensionValue d, IValueStore<string, AggregateValue> e)
		{
			return new ParallelPoint(b, a, c, d, e);
		}

		/// <summary>
		/// Series are always DetailParallelSeries, bound to this builder as their plot.
		/// </summary>
		protected IParallelSeriesDataModel CreateSeries(ISlice a, IFieldEncodingDefinition b, IPointKeyProvider c)
		{
			return new DetailParallelSeries(this, a, b, c);
		}
	}
}
