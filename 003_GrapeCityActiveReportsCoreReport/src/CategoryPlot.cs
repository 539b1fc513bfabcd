/*
 * Builds the data model for a category-based cartesian plot. It queries the data source into a
 * tree of category models, builds a primary category dimension plus one dimension per further
 * category field, and creates groups per value definition. When a detail definition of the
 * selected group kind exists, those groups come in mirrored pairs. It then adds series to every
 * group, builds points per group and links each point to its matching series. `_initialize` fixes
 * the call order, and `_getHierarchicalDimensions` caches on first call, so calling it before
 * `_initialize` caches dimensions built from the constructor's empty category list.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
	/// <summary>
	/// Plot model whose x axis comes from the category encoding's fields and whose y axes come from
	/// the plot definition's value encodings.
	/// </summary>
	internal class CategoryPlot : CartesianPlotBase, ICategoryPlotModel, ICartesianPlotDataModel, IPlotData, IDataItemsHost, IInterfaceQuery
	{
		/// <summary>
		/// Category encoding passed to the constructor and used for the primary axis, groups and
		/// hierarchical dimensions; `BuildCategoryModels` and `CreatePoints` instead re-read the
		/// category encoding from the plot definition.
		/// </summary>
		protected readonly ICategoryEncodingDefinition categoryEncoding;

		/// <summary>
		/// Null until `InitializeDimensions` runs; `CreateGroups` hands it to every group, so it
		/// must be built first.
		/// </summary>
		protected IDimension primaryDimension;

		/// <summary>
		/// Null means not built yet; `_getHierarchicalDimensions` fills it once and returns the
		/// cached list afterwards.
		/// </summary>
		protected List<IDimension> hierarchicalDimensions;

		/// <summary>
		/// Root category models only; deeper levels hang off each model's children list.
		/// </summary>
		protected List<ICategoryModel> categoryModelItems;

		public CategoryPlot(IDataSource dataSource, ICartesianPlotDefinition definition, ICategoryEncodingDefinition encoding) : base(dataSource, definition)
		{
			categoryEncoding = encoding;
			categoryModelItems = new List<ICategoryModel>();
			primaryDimension = null;
			hierarchicalDimensions = null;
		}

		public List<ICategoryModel> categoryModels
		{
			get
			{
				return categoryModelItems;
			}
		}

		/// <summary>
		/// Creates one dimension per category field except the first, then walks the category tree
		/// so `AddHierarchicalValue` can add each non-leaf model to the matching dimension. For
		/// example, fields [Region, Country, City] give two dimensions, named Country and City.
		/// </summary>
		public List<IDimension> _getHierarchicalDimensions()
		{
			if (hierarchicalDimensions == null)
			{
				List<IDataFieldDefinition> fields = categoryEncoding._dataFieldDefinitions;
				hierarchicalDimensions = new List<IDimension>();
				for (var index = 0; index < fields.Count; index += 1)
				{
					// Field 0 is skipped; no dimension is made for it here.
					if (index != 0)
					{
						var field = ArrayExtensions.Get(fields, index);
						var dimension = new Dimension2(new ValueSeriesDefinition(categoryEncoding, new List<IDataFieldDefinition> { field }, default(ValueScaleType)), field._dataField.Name);
						ArrayExtensions.Push(hierarchicalDimensions, new IDimension[] { dimension });
					}
				}
				// Must run after the list above is complete, because `AddHierarchicalValue`
				// iterates `hierarchicalDimensions`.
				TreeTraversal._traverseDFS<ICategoryModel>(categoryModelItems, new IndexedAction2<ICategoryModel>(AddHierarchicalValue), 0);
			}
			return hierarchicalDimensions;
		}

		/// <summary>
		/// Returns the first detail definition whose group equals the `ChartDataLoader` constant,
		/// or null if none does. Its presence switches `CreateGroups` to mirrored groups and adds
		/// an outer grouping level in `CreatePoints`.
		/// </summary>
		protected ISingleFieldDetailEncoding GetFirstDetailDefinition()
		{
			var details = ArrayExtensions.filter<ISingleFieldDetailEncoding>(_cartesianPlotDefinition()._detailDefinitions(), detail => (int)detail._group == ChartDataLoader.GetIntValue(3));
			if (details.Count <= 0)
			{
				return null;
			}
			return ArrayExtensions.Get(details, 0);
		}

		/// <summary>
		/// Picks mirrored groups when a matching detail definition exists, otherwise plain value
		/// groups; reads `primaryDimension`, so `InitializeDimensions` must have run.
		/// </summary>
		List<ICartesianGroupDataModel> CreateGroups(IDataSource dataSource, ICartesianPlotDefinition definition)
		{
			IValueEncoding[] values = definition._valueDefinitions();
			var detail = GetFirstDetailDefinition();
			if (detail != null)
			{
				return CreateMirroredGroups(dataSource, detail, values, categoryEncoding, primaryDimension);
			}
			return CreateValueGroups(dataSource, values, categoryEncoding, primaryDimension);
		}

		/// <summary>
		/// Makes one group per value definition, each with a secondary axis built from the whole
		/// data source and an unrestricted slice; no value definitions yield an empty list.
		/// </summary>
		List<ICartesianGroupDataModel> CreateValueGroups(IDataSource dataSource, IValueEncoding[] values, ICategoryEncodingDefinition encoding, IDimension dimension)
		{
			IDimension valueDimension = default(IDimension);
			var groups = new List<ICartesianGroupDataModel>();
			var valueDefinitions = values;
			for (var index = 0; index < valueDefinitions.Length; index += 1)
			{
				var valueDefinition = valueDefinitions[index];
				valueDimension = BuildSecondaryAxis(valueDefinition, dataSource);
				ArrayExtensions.Push(groups, new ICartesianGroupDataModel[] { CreateGroup(dimension, valueDimension, encoding, valueDefinition, dataSource._slice(null, null)) });
			}
			return groups;
		}

		/// <summary>
		/// Makes two linked groups per value definition from the first two detail nodes; rows of
		/// any third or later detail value end up in no group. For example, detail values A, B, C
		/// with two value definitions give four groups (A, B, A, B), and C is dropped.
		/// </summary>
		List<ICartesianGroupDataModel> CreateMirroredGroups(IDataSource dataSource, ISingleFieldDetailEncoding detail, IValueEncoding[] values, ICategoryEncodingDefinition encoding, IDimension dimension)
		{
			var nodes = QueryDetailNodes(dataSource, detail);
			var groups = new List<ICartesianGroupDataModel>();
			// A missing first or second node leaves that side with a null key and a slice built
			// with zero arguments.
			var firstKey = new DetailPointKey(detail, nodes.Count > 0 ? ArrayExtensions.Get(nodes, 0).Key : null);
			var secondKey = new DetailPointKey(detail, nodes.Count > 1 ? ArrayExtensions.Get(nodes, 1).Key : null);
			var valueDefinitions = values;
			for (var index = 0; index < valueDefinitions.Length; index += 1)
			{
				var valueDefinition = valueDefinitions[index];
				var empty = 0;
				var firstGroup = CreateMirrorGroup(nodes.Count > 0 ? ArrayExtensions.Get(nodes, 0)._dataSlices : dataSource._slice(empty, empty), firstKey, encoding, valueDefinition, dimension, false);
				var secondGroup = CreateMirrorGroup(nodes.Count > 1 ? ArrayExtensions.Get(nodes, 1)._dataSlices : dataSource._slice(empty, empty), secondKey, encoding, valueDefinition, dimension, true);
				ArrayExtensions.Push(groups, new ICartesianGroupDataModel[] { firstGroup });
				ArrayExtensions.Push(groups, new ICartesianGroupDataModel[] { secondGroup });
				// Each group of the pair points to the other, so either side can reach its
				// counterpart.
				firstGroup._mirrorGroup = secondGroup;
				secondGroup._mirrorGroup = firstGroup;
			}
			return groups;
		}

		/// <summary>
		/// Builds a separate data source from one side's slices, so that side's value axis is
		/// derived only from its own rows; `mirrored` is true for the second group of each pair.
		/// </summary>
		IMirrorGroupDataModel CreateMirrorGroup(ISlice slices, IPointKeyProvider keyProvider, ICategoryEncodingDefinition encoding, IValueEncoding valueDefinition, IDimension dimension, bool mirrored)
		{
			var dataSource = DataSourceBuilderRegistry._defaultBuildInDataSourceBuilders()._buildDataSourceWithSlices(slices, null, _cartesianPlotDefinition()._pluginCollection);
			var valueDimension = BuildSecondaryAxis(valueDefinition, dataSource);
			return new MirroredSeriesModel(this, dimension, valueDimension, encoding, valueDefinition, dataSource != null ? dataSource._slice(null, null) : null, keyProvider, mirrored);
		}

		/// <summary>
		/// Order matters: dimensions before groups, series before points are attached, and
		/// attachment before empty series are filtered.
		/// </summary>
		public override void _initialize()
		{
			InitializeDimensions();
			var groups = CreateGroups(sourceData, _cartesianPlotDefinition());
			AssignSeriesPoints(groups);
			Groups = groups;
			// `PointBuffer` holds the points of all groups together.
			PointBuffer = CreatePoints(groups);
			SeriesList = new List<ICartesianSeriesDataModel>();
			foreach (var group in groups)
			{
				// The full buffer is passed for every group; `AttachPointsToSeries` keeps only
				// points whose group is that same instance.
				AttachPointsToSeries(PointBuffer, group._seriesList());
				FilterEmptySeries(group._seriesList());
				// Only series that survive filtering are exposed through `SeriesList`.
				ArrayExtensions.Push(SeriesList, ArrayExtensions.toArray<ICartesianSeriesDataModel>(group._filteredSeriesList()));
			}
		}

		protected IDataSource GetDataSource()
		{
			return sourceData;
		}

		/// <summary>
		/// Builds the primary axis and the category tree. For scale type 0, it appends each
		/// category model missing from the axis and sets its value to the axis count after the
		/// append. For example, with 3 existing values, a new model is added and gets 4.0. For the
		/// other handled scale type, it sorts the root category models by key.
		/// </summary>
		protected void InitializeDimensions()
		{
			IDataSource dataSource = GetDataSource();
			primaryDimension = BuildPrimaryAxis(categoryEncoding, dataSource);
			categoryModelItems = BuildCategoryModels(dataSource);
			List<IDimensionValue> dimensionValues = primaryDimension._dimensionValues();
			// Keyed by parent keys joined with the raw value, so equal raw values under different
			// parents stay distinct.
			var existing = new IValueStore<AggregateValue, IDimensionValue>();
			foreach (var value in dimensionValues)
			{
				existing._set(JoinKey(value.Keys, value.rawValue), value);
			}
			if ((int)primaryDimension._getDefinition()._getDefaultScaleType() == 0)
			{
				foreach (var value in FlattenTree(categoryModelItems))
				{
					if (!existing._has(JoinKey(value.Keys, value.rawValue)))
					{
						primaryDimension._addValue(value);
						value._updatevalue(new double?((double)primaryDimension._dimensionValues().Count));
					}
				}
			}
			else if ((int)primaryDimension._getDefinition()._getDefaultScaleType() == ChartDataLoader.GetIntValue(14))
			{
				// Only the root list is sorted here; child lists keep their query order.
				ArrayExtensions.Sort(categoryModelItems, new Func<ICategoryModel, ICategoryModel, double>((left, right) => DataValueComparer2._defaultDataValueTypeComparer._compare(left.Key, right.Key)));
			}
		}

		/// <summary>
		/// Queries the data grouped by every category field, sorted by the first field, with
		/// text-field aggregates and an optional null filter. It turns the resulting node tree into
		/// `SeriesNodeGroup` models. A null data source gives an empty list.
		/// </summary>
		protected List<ICategoryModel> BuildCategoryModels(IDataSource dataSource)
		{
			var encoding = _cartesianPlotDefinition()._getEncodingsDefinition()._getCategoryEncodingDefinition() as ICategoryEncodingDefinition;
			List<IDataFieldDefinition> fields = ArrayExtensions.slice<IDataFieldDefinition>(encoding._dataFieldDefinitions);
			var sorts = new List<SortSpec>();
			ArrayExtensions.Push(sorts, new SortSpec[] { new SortSpec(encoding._dataSliceSortDefinition, ArrayExtensions.Get(fields, 0)) });
			FilterDefinition filter = encoding._excludeNulls ? FilterDefinition._categoryFilter : null;
			var groupings = new List<GroupingSpec>();
			// Groupings are added last field first, the same order `CreatePoints` uses after
			// reversing its field list.
			foreach (var field in ArrayExtensions.reverse<IDataFieldDefinition>(fields))
			{
				ArrayExtensions.Push(groupings, new GroupingSpec[] { new GroupingSpec(new DataFieldDefinition(field, encoding._sortDefinition, filter, encoding._dateMode), null) });
			}
			var aggregates = new List<AggregateDefinition>();
			ArrayExtensions.Push(aggregates, ArrayExtensions.toArray<AggregateDefinition>(CollectTextFields()));
			var models = new List<ICategoryModel>();
			if (dataSource != null)
			{
				var nodes = QueryBuilderRegistry._defaultBuildInQueryBuilders()._dataSourceQuery(dataSource, null, _definition()._pluginCollection).aggregate(aggregates).orderBy(sorts).groupBy(groupings).query().groups;
				// The lambda attaches each new model to the parent it receives, or to the root
				// list when that parent is null, and returns the model.
				TreeTraversal._traverseGrouping<ICategoryModel, IDataNode>(nodes, null, 0, new IndexedTransform<ICategoryModel, IDataNode>((parent, node, index) =>
				{
					var model = new SeriesNodeGroup(node.Key, node._dataSlices, parent, node.definitions, node.Item);
					if (parent != null)
					{
						ArrayExtensions.Push(parent._getChildren(), new ICategoryModel[] { model });
					}
					else
					{
						ArrayExtensions.Push(models, new ICategoryModel[] { model });
					}
					return model;
				}));
			}
			return models;
		}

		/// <summary>
		/// Takes the first detail definition not selected by `GetFirstDetailDefinition` and groups
		/// the data by it. Each visited node then adds one series, keyed by that detail value, to
		/// every group. With no such definition, each group gets at most one unkeyed series built
		/// from its own slices.
		/// </summary>
		protected void AssignSeriesPoints(List<ICartesianGroupDataModel> groups)
		{
			var details = ArrayExtensions.filter<ISingleFieldDetailEncoding>(_cartesianPlotDefinition()._detailDefinitions(), detail => (int)detail._group != ChartDataLoader.GetIntValue(3));
			if (details != null && details.Count > 0)
			{
				var seriesDetail = ArrayExtensions.Get(details, 0);
				IQueryBuilder query = QueryBuilderRegistry._defaultBuildInQueryBuilders()._dataSourceQuery(sourceData, null, _definition()._pluginCollection);
				var groupings = new List<GroupingSpec>();
				ArrayExtensions.Push(groupings, new GroupingSpec[] { new GroupingSpec(new DataFieldDefinition(seriesDetail._dataFieldDefinition, seriesDetail._sortDefinition, null, null), null) });
				TreeTraversal._traverseDFS<IDataNode>(query.groupBy(groupings).query().groups, new IndexedAction2<IDataNode>((node, index) =>
				{
					foreach (var group in groups)
					{
						var series = CreateSeries(group, new DetailPointKey(seriesDetail, node.Key), node._dataSlices);
						ArrayExtensions.Push(group._seriesList(), new ICartesianSeriesDataModel[] { series });
					}
				}), 0);
				// Returns early so the unkeyed fallback series are not added on top of the keyed
				// ones.
				return;
			}
			foreach (var group in groups)
			{
				var series = CreateSeries(group, null, group._dataSlices);
				if (series != null)
				{
					ArrayExtensions.Push(group._seriesList(), new ICartesianSeriesDataModel[] { series });
				}
			}
		}

		/// <summary>
		/// Links a point to a series when both belong to the same group instance and their detail
		/// values are equal, or both are null; one null and one non-null never match. Work is
		/// points times series per call.
		/// </summary>
		void AttachPointsToSeries(List<ICartesianPointDataModel> points, List<ICartesianSeriesDataModel> seriesList)
		{
			foreach (var point in points)
			{
				foreach (var series in seriesList)
				{
					if (!ReferenceEquals(point._group(), series._group()))
					{
						continue;
					}
					var pointDetail = point._detailValue();
					var seriesDetail = series._detailValue();
					var matches = pointDetail != null && seriesDetail != null
						? DetailValueEqualityComparer._detailValueEqualityComparer._equalsWith(pointDetail, seriesDetail)
						: pointDetail == null && seriesDetail == null;
					if (!matches)
					{
						continue;
					}
					ArrayExtensions.Push(series.points(), new ICartesianPointDataModel[] { point });
					// If several series match, the point is pushed into each, and its series
					// reference ends as the last match.
					point._setSeries(series);
				}
			}
		}

		/// <summary>
		/// For each group, runs one query grouped by mirror detail, series detail and category
		/// fields, in that order. Aggregates are named as aggregate text plus a resource separator
		/// plus field name. Points are built at the leaves and bucketed by joined x key. The
		/// buckets are then emitted in leaf-category traversal order, so points whose key matches
		/// no leaf category are dropped.
		/// </summary>
		protected virtual List<ICartesianPointDataModel> CreatePoints(List<ICartesianGroupDataModel> groups)
		{
			var encoding = _cartesianPlotDefinition()._getEncodingsDefinition()._getCategoryEncodingDefinition() as ICategoryEncodingDefinition;
			List<IDataFieldDefinition> fields = ArrayExtensions.reverse<IDataFieldDefinition>(ArrayExtensions.slice<IDataFieldDefinition>(encoding._dataFieldDefinitions));
			var seriesDetails = ArrayExtensions.filter<ISingleFieldDetailEncoding>(_cartesianPlotDefinition()._detailDefinitions(), detail => (int)detail._group != ChartDataLoader.GetIntValue(3));
			var firstDetail = GetFirstDetailDefinition();
			var points = new List<ICartesianPointDataModel>();
			foreach (var group in groups)
			{
				IDimension xDimension = group._x();
				IDimension yDimension = group._y();
				var xValues = new IValueStore<AggregateValue, IDimensionValue>();
				// The x lookup uses joined keys to match `ResolveDimensionValue`; the y lookup
				// uses raw values only, as `GetValueDimensionValues` looks it up.
				if ((int)xDimension._getDefinition()._getDefaultScaleType() == 0)
				{
					foreach (var value in xDimension._dimensionValues())
					{
						xValues._set(JoinKey(value.Keys, value.rawValue), value);
					}
				}
				var yValues = new IValueStore<AggregateValue, IDimensionValue>();
				if ((int)yDimension._getDefinition()._getDefaultScaleType() == 0)
				{
					foreach (var value in yDimension._dimensionValues())
					{
						yValues._set(value.rawValue, value);
					}
				}
				var filters = new List<DataFieldFilter>();
				var groupings = new List<GroupingSpec>();
				var aggregates = new List<AggregateDefinition>();
				IQueryBuilder query = QueryBuilderRegistry._defaultBuildInQueryBuilders()._dataSourceQuery(sourceData, null, _definition()._pluginCollection);
				// The mirror detail is the outermost level; later code unwraps it first, then the
				// series level, before reaching category levels.
				if (firstDetail != null)
				{
					ArrayExtensions.Push(groupings, new GroupingSpec[] { new GroupingSpec(new DataFieldDefinition(firstDetail._dataFieldDefinition, firstDetail._sortDefinition, null, null), null) });
				}
				if (seriesDetails.Count > 0)
				{
					var seriesDetail = ArrayExtensions.Get(seriesDetails, 0);
					ArrayExtensions.Push(groupings, new GroupingSpec[] { new GroupingSpec(new DataFieldDefinition(seriesDetail._dataFieldDefinition, seriesDetail._sortDefinition, null, null), null) });
				}
				if (encoding._excludeNulls)
				{
					ArrayExtensions.Push(filters, new DataFieldFilter[] { new DataFieldFilter(fields, FilterDefinition._categoryFilter) });
				}
				foreach (var field in fields)
				{
					ArrayExtensions.Push(groupings, new GroupingSpec[] { new GroupingSpec(new DataFieldDefinition(field, encoding._sortDefinition, null, encoding._dateMode), null) });
				}
				IValueEncoding valueDefinition = group._yValueDefinition();
				var aggregated = valueDefinition as IAggregatedValueEncoding;
				if (aggregated != null)
				{
					IDataFieldDefinition field = aggregated._getDataFieldDefinition();
					Aggregate? aggregate = aggregated._getAggregate();
					// A missing aggregate falls back to `default(Aggregate)`, the same fallback
					// `GetValueDimensionValues` uses when rebuilding the name.
					if (!aggregate.HasValue)
					{
						aggregate = default(Aggregate);
					}
					// `GetValueDimensionValues` reads `node.Item` by a name composed in this same
					// pattern, so the two compositions have to agree.
					string name = ValueConverter.AggregateToString(aggregate.Value) + TextResources.DecodeText("", 62467) + field._dataField.Name;
					if (aggregated._excludeNulls)
					{
						ArrayExtensions.Push(filters, new DataFieldFilter[] { new DataFieldFilter(new List<IDataFieldDefinition> { field }, FilterDefinition._valueFilter) });
					}
					ArrayExtensions.Push(aggregates, new AggregateDefinition[] { new AggregateDefinition(field, aggregate.Value, name) });
				}
				else
				{
					// Range encodings aggregate the lower and upper fields with two fixed
					// aggregates, and one null filter covers both fields.
					var range = valueDefinition as IRangeValueEncoding;
					if (range != null)
					{
						IDataFieldDefinition lowerField = range._lowerFieldDefinition;
						IDataFieldDefinition upperField = range._upperFieldDefinition;
						var lowerAggregate = (Aggregate)ChartDataLoader.GetIntValue(27);
						string lowerName = ValueConverter.AggregateToString(lowerAggregate) + TextResources.DecodeText("", 62467) + lowerField._dataField.Name;
						var upperAggregate = (Aggregate)ChartDataLoader.GetIntValue(21);
						string upperName = ValueConverter.AggregateToString(upperAggregate) + TextResources.DecodeText("", 62467) + upperField._dataField.Name;
						if (range._excludeNulls)
						{
							ArrayExtensions.Push(filters, new DataFieldFilter[] { new DataFieldFilter(new List<IDataFieldDefinition> { lowerField, upperField }, FilterDefinition._valueFilter) });
						}
						ArrayExtensions.Push(aggregates, new AggregateDefinition[] { new AggregateDefinition(lowerField, lowerAggregate, lowerName) });
						ArrayExtensions.Push(aggregates, new AggregateDefinition[] { new AggregateDefinition(upperField, upperAggregate, upperName) });
					}
				}
				// Because `fields` is reversed, its last entry is the encoding's first category
				// field.
				IDataFieldDefinition lastField = ArrayExtensions.Get(fields, fields.Count - 1);
				ArrayExtensions.Push(aggregates, new AggregateDefinition[] { new AggregateDefinition(lastField, default(Aggregate), ValueConverter.AggregateToString(default(Aggregate)) + TextResources.DecodeText("", 62467) + lastField._dataField.Name) });
				ArrayExtensions.Push(aggregates, ArrayExtensions.toArray<AggregateDefinition>(CollectFieldDefinitions()));
				ArrayExtensions.Push(aggregates, ArrayExtensions.toArray<AggregateDefinition>(CollectTextFields()));
				ArrayExtensions.Push(aggregates, ArrayExtensions.toArray<AggregateDefinition>(CollectTooltipFields()));
				DataQuery result = query.filter(filters).groupBy(groupings).aggregate(aggregates).query();
				List<IDataNode> nodes;
				var mirrorGroup = group as IMirrorGroupDataModel;
				// For a mirror group, only the children of the top node whose key equals the
				// group's mirror key are used; no match leaves an empty list and no points.
				if (firstDetail != null && mirrorGroup != null)
				{
					nodes = new List<IDataNode>();
					foreach (var node in result.groups)
					{
						if (DataValueEqualityComparer._dataValueTypeEqualityComparer._equalsWith(node.Key, mirrorGroup._mirrorDimension()._key()))
						{
							nodes = node._getChildren();
							break;
						}
					}
				}
				else
				{
					nodes = result.groups;
				}
				var pointsByKey = new IValueStore<AggregateValue, List<ICartesianPointDataModel>>();
				// With a series detail, one more grouping level sits above the categories, and
				// each node's children are walked with that node's series key.
				if (seriesDetails.Count > 0)
				{
					var seriesDetail = ArrayExtensions.Get(seriesDetails, 0);
					foreach (var node in nodes)
					{
						var keyProvider = new DetailPointKey(seriesDetail, node.Key);
						TraverseSeriesTree(group, keyProvider, node._getChildren(), fields, xDimension, yDimension, xValues, yValues, pointsByKey);
					}
				}
				else
				{
					TraverseSeriesTree(group, null, nodes, fields, xDimension, yDimension, xValues, yValues, pointsByKey);
				}
				// Only leaf categories emit points; one key's bucket can hold several points, one
				// per series.
				TreeTraversal._traverseDFS<ICategoryModel>(categoryModelItems, new IndexedAction2<ICategoryModel>((model, index) =>
				{
					if (model._getChildren().Count > 0)
					{
						return;
					}
					var modelPoints = pointsByKey._get(JoinKey(model._getKeys(), model.Key));
					if (modelPoints != null)
					{
						foreach (var point in modelPoints)
						{
							ArrayExtensions.Push(points, new ICartesianPointDataModel[] { point });
							ArrayExtensions.Push(group._points(), new ICartesianPointDataModel[] { point });
						}
					}
				}), 0);
			}
			return points;
		}

		/// <summary>
		/// Single-level grouping by the detail field, ordered by the detail's sort definition.
		/// </summary>
		List<IDataNode> QueryDetailNodes(IDataSource dataSource, ISingleFieldDetailEncoding detail)
		{
			IQueryBuilder query = QueryBuilderRegistry._defaultBuildInQueryBuilders()._dataSourceQuery(dataSource, null, _definition()._pluginCollection);
			var groupings = new List<GroupingSpec>();
			ArrayExtensions.Push(groupings, new GroupingSpec[] { new GroupingSpec(new DataFieldDefinition(detail._dataFieldDefinition, detail._sortDefinition, null, null), null) });
			return query.groupBy(groupings).query().groups;
		}

		/// <summary>
		/// Collects keys from the node up through its parents, capped at one per category field,
		/// then reverses them to root-first order. The cap keeps the walk from reaching the outer
		/// detail levels. For example, a leaf Paris under France with two fields gives keys
		/// [France, Paris] and raw value Paris. Without a lookup hit, a new `DataValueItem` is
		/// made.
		/// </summary>
		IDimensionValue ResolveDimensionValue(IDataNode node, List<IDataFieldDefinition> fields, IDimension dimension, IValueStore<AggregateValue, IDimensionValue> values)
		{
			var current = node;
			var level = fields.Count - 1;
			var keys = new List<AggregateValue>();
			while (current != null && level >= 0)
			{
				ArrayExtensions.Push(keys, new AggregateValue[] { current.Key });
				current = current._getParent();
				level -= 1;
			}
			keys = ArrayExtensions.reverse<AggregateValue>(keys);
			var key = node.Key;
			IDimensionValue value = values._get(JoinKey(keys, key));
			if (value == null)
			{
				value = new DataValueItem(key, keys, null);
			}
			return value;
		}

		/// <summary>
		/// Reads one aggregated value, or the lower and upper values of a range, from `node.Item`;
		/// other encodings give no values. Each value is mapped through the y lookup or wrapped in
		/// a new item.
		/// </summary>
		protected virtual List<IDimensionValue> GetValueDimensionValues(IDataNode node, IValueEncoding valueDefinition, IDimension dimension, IValueStore<AggregateValue, IDimensionValue> values)
		{
			var keys = new List<AggregateValue>();
			var aggregated = valueDefinition as IAggregatedValueEncoding;
			if (aggregated != null)
			{
				IDataFieldDefinition field = aggregated._getDataFieldDefinition();
				Aggregate? aggregate = aggregated._getAggregate();
				if (!aggregate.HasValue)
				{
					aggregate = default(Aggregate);
				}
				string name = ValueConverter.AggregateToString(aggregate.Value) + TextResources.DecodeText("", 61074) + field._dataField.Name;
				ArrayExtensions.Push(keys, new AggregateValue[] { node.Item._get(name) });
			}
			else
			{
				var range = valueDefinition as IRangeValueEncoding;
				if (range != null)
				{
					IDataFieldDefinition lowerField = range._lowerFieldDefinition;
					IDataFieldDefinition upperField = range._upperFieldDefinition;
					string lowerName = ValueConverter.AggregateToString((Aggregate)ChartDataLoader.GetIntValue(27)) + TextResources.DecodeText("", 61074) + lowerField._dataField.Name;
					string upperName = ValueConverter.AggregateToString((Aggregate)ChartDataLoader.GetIntValue(21)) + TextResources.DecodeText("", 61074) + upperField._dataField.Name;
					ArrayExtensions.Push(keys, new AggregateValue[] { node.Item._get(lowerName) });
					ArrayExtensions.Push(keys, new AggregateValue[] { node.Item._get(upperName) });
				}
			}
			var result = new List<IDimensionValue>();
			foreach (var key in keys)
			{
				IDimensionValue value = values._get(key);
				if (value == null)
				{
					value = new DataValueItem(key, null, null);
				}
				ArrayExtensions.Push(result, new IDimensionValue[] { value });
			}
			// Scale types other than 0 return the values without matching them against the
			// dimension.
			if ((int)dimension._getDefinition()._getDefaultScaleType() != 0)
			{
				return result;
			}
			// Each value is replaced by every dimension value with an equal raw value; a value
			// with no match is dropped, and duplicate dimension values yield several entries.
			var matched = new List<IDimensionValue>();
			foreach (var value in result)
			{
				foreach (var candidate in dimension._dimensionValues())
				{
					if (DataValueEqualityComparer._dataValueTypeEqualityComparer._equalsWith(value.rawValue, candidate.rawValue))
					{
						ArrayExtensions.Push(matched, new IDimensionValue[] { candidate });
					}
				}
			}
			return matched;
		}

		/// <summary>
		/// Depth-first walk that builds points only at leaf nodes and skips null points. Each point
		/// goes into the bucket for its joined x key, which `CreatePoints` later looks up with a
		/// category model's keys and key. Buckets are shared across series nodes of the same group.
		/// </summary>
		protected void TraverseSeriesTree(ICartesianGroupDataModel group, IPointKeyProvider keyProvider, List<IDataNode> nodes, List<IDataFieldDefinition> fields, IDimension xDimension, IDimension yDimension, IValueStore<AggregateValue, IDimensionValue> xValues, IValueStore<AggregateValue, IDimensionValue> yValues, IValueStore<AggregateValue, List<ICartesianPointDataModel>> pointsByKey)
		{
			TreeTraversal._traverseDFS<IDataNode>(nodes, new IndexedAction2<IDataNode>((node, index) =>
			{
				if (node._getChildren().Count > 0)
				{
					return;
				}
				var xValue = ResolveDimensionValue(node, fields, xDimension, xValues);
				var yDimensionValues = GetValueDimensionValues(node, group._yValueDefinition(), yDimension, yValues);
				var point = CreatePoint(group, node._dataSlices, xValue, yDimensionValues, keyProvider, node.Item);
				if (point == null)
				{
					return;
				}
				var key = JoinKey(xValue.Keys, xValue.rawValue);
				var keyPoints = pointsByKey._get(key);
				if (keyPoints == null)
				{
					keyPoints = new List<ICartesianPointDataModel>();
					pointsByKey._set(key, keyPoints);
				}
				ArrayExtensions.Push(keyPoints, new ICartesianPointDataModel[] { point });
			}), 0);
		}

		/// <summary>
		/// Skips leaf models and adds each non-leaf model's value to the first hierarchical
		/// dimension whose field definitions equal the model's definitions, so each model goes into
		/// at most one dimension.
		/// </summary>
		void AddHierarchicalValue(ICategoryModel model, int index)
		{
			if (model._getChildren().Count == 0)
			{
				return;
			}
			foreach (var dimension in hierarchicalDimensions)
			{
				List<IDataFieldDefinition> definitions = ArrayExtensions.slice<IDataFieldDefinition>(dimension._getDefinition()._getDataFieldDefinitions());
				if (DataFieldDefinitionComparers._dataFieldDefinitionArrayEqualityComparer._equalsWith(definitions, model._definitions))
				{
					var value = new DataValueItem(model.Key, model._getKeys(), model._aggregateValues);
					dimension._addValue(value);
					return;
				}
			}
		}
	}
}
