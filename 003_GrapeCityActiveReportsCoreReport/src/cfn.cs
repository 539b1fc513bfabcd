/*
 * Builds the data model for a parallel plot: an ordered list of category values, and series whose
 * points each match one category. ParallelPlot._initialize fills both arrays that
 * _getCategoryValues, _getSeriesList and _points read. It first runs a grouping query to collect
 * the categories in order. A second query then groups by an optional single detail field and by
 * the category, aggregates the value field and attaches each matching category node as a point.
 * Finally it sorts each series' points by category index and drops empty series, plus null-detail
 * series when the detail excludes nulls.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Holds the categories and series that a derived _initialize fills; the accessors return these
	/// arrays as they are.
	/// </summary>
	internal abstract class ParallelPlotBase2<TEncoding> : ChartSeriesBase, IParallelPlotDataModel, IPlotData, IDataItemsHost, IInterfaceQuery where TEncoding : IValueEncoding
	{
		protected ICategoryValue[] categoryValues;
		protected IParallelSeriesDataModel[] seriesList;
		protected readonly TEncoding seriesDefinition;
		public ParallelPlotBase2(IDataSource dataSource, IPlotDataModel definition, TEncoding valueEncoding) : base(dataSource, definition)
		{
			this.seriesDefinition = valueEncoding;
		}
		/// <summary>
		/// Flattens every series' points in series order and skips null entries; it reads the
		/// series list, so _initialize must have run first.
		/// </summary>
		public override List<IDataPoint> _points()
		{
			var points = new List<IDataPoint>();
			IParallelSeriesDataModel[] series = this._getSeriesList();
			for (int i = 0; i < series.Length; i++)
			{
				foreach (IParallelPointDataModel point in series[i]._getParallelPoints())
				{
					if (point != null)
					{
						ArrayExtensions.Push<IDataPoint>(points, new IDataPoint[] { point });
					}
				}
			}
			return points;
		}
		public ICategoryValue[] _getCategoryValues()
		{
			return this.categoryValues;
		}
		public IParallelSeriesDataModel[] _getSeriesList()
		{
			return this.seriesList;
		}
		public IPlotDataModel _getParallelPlotDefinition()
		{
			// Uses an `as` cast, so this returns null if the definition is not an IPlotDataModel.
			return this._definition() as IPlotDataModel;
		}
	}
	internal class ParallelPlot : ParallelPlotBase2<IAggregatedValueEncoding>
	{
		private readonly ICategoryEncoding2 categoryEncoding;
		public ParallelPlot(IDataSource dataSource, IPlotDataModel definition, IAggregatedValueEncoding valueEncoding, ICategoryEncoding2 categoryEncoding) : base(dataSource, definition, valueEncoding)
		{
			this.categoryEncoding = categoryEncoding;
		}
		public override void _initialize()
		{
			IDataSource dataSource = this.sourceData;
			// Categories are built first because point creation below matches each node's key
			// against this list.
			this.categoryValues = ArrayExtensions.toArray<ICategoryValue>(this.BuildCategoryValues(dataSource, this.seriesDefinition));
			var sorts = new List<SortSpec>();
			ArrayExtensions.Push<SortSpec>(sorts, new SortSpec[] { new SortSpec(this.categoryEncoding._dataSliceSortDefinition, this.categoryEncoding._getDataFieldDefinition()) });
			var groupings = new List<GroupingSpec>();
			// A null filter leaves null category values in the grouping.
			FilterDefinition categoryFilter = this.categoryEncoding._excludeNulls ? FilterDefinition._categoryFilter : null;
			ISingleFieldDetailEncoding[] detailDefinitions = (this._definition() as IPlotDataModel)._getDetailDefinitions();
			ISingleFieldDetailEncoding detailDefinition = null;
			// The detail grouping is used only when there is exactly one detail definition and it
			// is non-null; it is pushed before the category grouping, so detail is the outer level
			// and category the inner one.
			if (detailDefinitions.Length == 1 && ArrayExtensions.Get<ISingleFieldDetailEncoding>(detailDefinitions, 0) != null)
			{
				detailDefinition = ArrayExtensions.Get<ISingleFieldDetailEncoding>(detailDefinitions, 0);
				ArrayExtensions.Push<GroupingSpec>(groupings, new GroupingSpec[] { new GroupingSpec(new DataFieldDefinition(detailDefinition._dataFieldDefinition, detailDefinition._sortDefinition, null, null), null) });
			}
			ArrayExtensions.Push<GroupingSpec>(groupings, new GroupingSpec[] { new GroupingSpec(new DataFieldDefinition(this.categoryEncoding._getDataFieldDefinition(), this.categoryEncoding._sortDefinition, categoryFilter, null), null) });
			var filters = new List<DataFieldFilter>();
			if (this.seriesDefinition._excludeNulls)
			{
				IDataFieldDefinition valueField = this.seriesDefinition._getDataFieldDefinition();
				ArrayExtensions.Push<DataFieldFilter>(filters, new DataFieldFilter[] { new DataFieldFilter(new List<IDataFieldDefinition>() { valueField }, FilterDefinition._valueFilter) });
			}
			var aggregates = new List<AggregateDefinition>();
			IDataFieldDefinition dataField = this.seriesDefinition._getDataFieldDefinition();
			Aggregate? aggregate = this.seriesDefinition._getAggregate();
			// If no aggregate is given, the default value of Aggregate is used.
			if (!aggregate.HasValue)
			{
				aggregate = default(Aggregate);
			}
			// This name is the key used later to read the aggregated value from node.Item; for
			// example, if the converter gives "Sum" and the field is Sales, the key is "SumSales".
			string aggregateName = ValueConverter.AggregateToString(aggregate.Value) + "" + dataField._dataField.Name;
			ArrayExtensions.Push<AggregateDefinition>(aggregates, new AggregateDefinition[] { new AggregateDefinition(dataField, aggregate.Value, aggregateName) });
			// The field, text and tooltip aggregates are computed in the same query, so each
			// node's Item also carries these values.
			ArrayExtensions.Push<AggregateDefinition>(aggregates, ArrayExtensions.toArray<AggregateDefinition>(this.CollectFieldDefinitions()));
			ArrayExtensions.Push<AggregateDefinition>(aggregates, ArrayExtensions.toArray<AggregateDefinition>(this.CollectTextFields()));
			ArrayExtensions.Push<AggregateDefinition>(aggregates, ArrayExtensions.toArray<AggregateDefinition>(this.CollectTooltipFields()));
			List<IDataNode> groups = QueryBuilderRegistry._defaultBuildInQueryBuilders()._dataSourceQuery(dataSource, null, this._definition()._pluginCollection).filter(filters).orderBy(sorts).groupBy(groupings).aggregate(aggregates).query().groups;
			var allSeries = new List<IParallelSeriesDataModel>();
			if (detailDefinition != null)
			{
				// Top-level nodes (parent null) are detail groups, and each becomes a series keyed
				// by its detail value. That series is returned and becomes the parent of its child
				// nodes. A child whose key matches a category adds a point to it. Returning null
				// gives deeper levels no parent.
				TreeTraversal._traverseGrouping<IParallelSeriesDataModel, IDataNode>(groups, null, 0, new IndexedTransform<IParallelSeriesDataModel, IDataNode>((parent, node, index) =>
				{
					if (parent == null)
					{
						IParallelSeriesDataModel created = this.CreateSeries(node._dataSlices, this.seriesDefinition, new DetailPointKey(detailDefinition, node.Key));
						ArrayExtensions.Push<IParallelSeriesDataModel>(allSeries, new IParallelSeriesDataModel[] { created });
						return created;
					}
					foreach (ICategoryValue categoryValue in this.categoryValues)
					{
						// This is a linear scan: the first matching category wins, and a node that
						// matches no category adds no point.
						if (DataValueEqualityComparer._dataValueTypeEqualityComparer._equalsWith(categoryValue._getValue(), node.Key))
						{
							AggregateValue value = node.Item._get(aggregateName);
							IParallelPointDataModel point = this.CreatePoint(node._dataSlices, parent, categoryValue, new DataValueItem(value, null, null), node.Item);
							ArrayExtensions.Push<IParallelPointDataModel>(parent._getParallelPoints(), new IParallelPointDataModel[] { point });
							return null;
						}
					}
					return null;
				}));
			}
			else
			{
				// Without a detail field there is one series over the plot's own slices, and every
				// node the DFS visits whose key matches a category adds a point to it.
				IParallelSeriesDataModel singleSeries = this.CreateSeries(this._dataSlices, this.seriesDefinition, null);
				ArrayExtensions.Push<IParallelSeriesDataModel>(allSeries, new IParallelSeriesDataModel[] { singleSeries });
				TreeTraversal._traverseDFS<IDataNode>(groups, new IndexedAction2<IDataNode>((node, index) =>
				{
					foreach (ICategoryValue categoryValue in this.categoryValues)
					{
						if (DataValueEqualityComparer._dataValueTypeEqualityComparer._equalsWith(categoryValue._getValue(), node.Key))
						{
							AggregateValue value = node.Item._get(aggregateName);
							IParallelPointDataModel point = this.CreatePoint(node._dataSlices, singleSeries, categoryValue, new DataValueItem(value, null, null), node.Item);
							ArrayExtensions.Push<IParallelPointDataModel>(singleSeries._getParallelPoints(), new IParallelPointDataModel[] { point });
							return;
						}
					}
				}), 0);
			}
			foreach (IParallelSeriesDataModel series in allSeries)
			{
				// The comparison subtracts indexes; for example, indexes 2 and 0 give a positive
				// result, so the index-0 point comes first.
				ArrayExtensions.Sort<IParallelPointDataModel>(series._getParallelPoints(), new Comparison<IParallelPointDataModel>((x, y) => x._getCategoryValue()._getIndex() - y._getCategoryValue()._getIndex()));
			}
			// Series with no points are dropped, and series whose _isNulls is true are also
			// dropped when the detail excludes nulls.
			this.seriesList = ArrayExtensions.toArray<IParallelSeriesDataModel>(ArrayExtensions.filter<IParallelSeriesDataModel>(allSeries, new Func<IParallelSeriesDataModel, bool>(series =>
			{
				if (series._getParallelPoints().Count > 0)
				{
					if (detailDefinition == null || !detailDefinition._excludeNulls || !series._isNulls())
					{
						return true;
					}
				}
				return false;
			})));
		}
		/// <summary>
		/// This query sorts and groups by the category field only, with no value filter, so a
		/// category appears even if its values are filtered out in _initialize.
		/// </summary>
		protected List<ICategoryValue> BuildCategoryValues(IDataSource dataSource, IAggregatedValueEncoding valueEncoding)
		{
			ICategoryEncoding2 encoding = this.categoryEncoding;
			var values = new List<ICategoryValue>();
			IDataFieldDefinition dataField = encoding._getDataFieldDefinition();
			FilterDefinition categoryFilter = encoding._excludeNulls ? FilterDefinition._categoryFilter : null;
			IQueryBuilder query = QueryBuilderRegistry._defaultBuildInQueryBuilders()._dataSourceQuery(dataSource, null, this._definition()._pluginCollection);
			var sorts = new List<SortSpec>();
			ArrayExtensions.Push<SortSpec>(sorts, new SortSpec[] { new SortSpec(encoding._dataSliceSortDefinition, dataField) });
			var groupings = new List<GroupingSpec>();
			ArrayExtensions.Push<GroupingSpec>(groupings, new GroupingSpec[] { new GroupingSpec(new DataFieldDefinition(dataField, encoding._sortDefinition, categoryFilter, null), null) });
			List<IDataNode> groups = query.orderBy(sorts).groupBy(groupings).query().groups;
			IFormatter formatter = StringFormatBuilders._defaultBuildInstringFormatBuilders()._stringFormating(null, this._definition()._pluginCollection);
			TreeTraversal._traverseDFS<IDataNode>(groups, new IndexedAction2<IDataNode>((node, index) =>
			{
				AggregateValue key = node.Key;
				// The formatter applies the field's format; without a formatter the key's toString
				// is used, and a null key gives a null label.
				string label = formatter != null ? formatter.format(dataField._format, key, null) : key != null ? key.toString() : null;
				// The index is values.Count before the push, so the categories are numbered 0, 1,
				// 2… in traversal order, and point sorting relies on this.
				ArrayExtensions.Push<ICategoryValue>(values, new ICategoryValue[] { new ParallelCategoryValue(key, label, valueEncoding._getDataFieldDefinition(), values.Count) });
			}), 0);
			return values;
		}
		protected IParallelPointDataModel CreatePoint(ISlice slice, IParallelSeriesDataModel series, ICategoryValue categoryValue, IDimensionValue value, IValueStore<string, AggregateValue> item)
		{
			return new ParallelPoint(series, slice, categoryValue, value, item);
		}
		protected IParallelSeriesDataModel CreateSeries(ISlice slice, IAggregatedValueEncoding valueEncoding, IPointKeyProvider keyProvider)
		{
			return new CategoryParallelSeries(this, slice, valueEncoding, keyProvider);
		}
	}
	/// <summary>
	/// A category entry whose value, label and field stay fixed after construction; only the index
	/// can change, through _updateIndex.
	/// </summary>
	internal class ParallelCategoryValue : ICategoryValue
	{
		private readonly AggregateValue value;
		private readonly string label;
		private readonly IDataFieldDefinition dataFieldDefinition;
		private int index;
		public ParallelCategoryValue(AggregateValue value, string label, IDataFieldDefinition dataFieldDefinition, int index)
		{
			this.value = value;
			this.label = label;
			this.dataFieldDefinition = dataFieldDefinition;
			this.index = index;
		}
		public AggregateValue _getValue()
		{
			return this.value;
		}
		public string _getLabel()
		{
			return this.label;
		}
		public IDataFieldDefinition _getDataFieldDefinition()
		{
			return this.dataFieldDefinition;
		}
		public int _getIndex()
		{
			return this.index;
		}
		/// <summary>
		/// Changing the index changes where points with this category land when they are sorted.
		/// </summary>
		public void _updateIndex(int index)
		{
			this.index = index;
		}
	}
}
