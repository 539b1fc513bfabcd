/*
 * Turns a stock-style or single-transaction series into chart points on a category plot. For each
 * series group, CreatePoints builds one data query that groups by the detail fields and the
 * category fields, and measures the high, low, open and close fields (or the single transaction
 * field). It then walks the grouped result into points and emits them in axis order.
 * GetValueDimensionValues reads the same measures back by name, so both methods must build the key
 * from Aggregate.None plus an underscore and the field name. The axis builders prefer
 * OhlcPointBuilder, and CreatePoint yields an OhlcPoint only for stock or transaction value
 * definitions.
 */
using System.Collections.Generic;
using ScaleType = GrapeCity.DataVisualization.Options.ValueScaleType;
using GroupType = GrapeCity.DataVisualization.Options.Group;
using GrapeCity.DataVisualization;
using GrapeCity.DataVisualization.Charting;
using GrapeCity.DataVisualization.Charting.Common;
using GrapeCity.DataVisualization.Charting.Layouts;
using GrapeCity.DataVisualization.Charting.Util;
using GrapeCity.DataVisualization.Infrastructure;
using GrapeCity.DataVisualization.Infrastructure.Utilities;
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.Queries;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Category plot whose points carry up to four values each, instead of one value per category.
	/// </summary>
	internal class SeriesViewA : CategoryPlot
	{
		public SeriesViewA(IDataSource dataSource, ICartesianPlotDefinition plotDefinition, ICategoryEncodingDefinition categoryEncodingDefinition)
			: base(dataSource, plotDefinition, categoryEncodingDefinition)
		{
		}
		/// <summary>
		/// Runs one query per series group and returns all points in x-axis order. Each point is
		/// also appended to its group's own points list, so a group ends up with only the points
		/// this call produced for it.
		/// </summary>
		protected override List<ICartesianPointDataModel> CreatePoints(List<ICartesianGroupDataModel> groups)
		{
			string highOpenCloseLowFieldName = default(string);
			Aggregate highOpenCloseLowAggregate = default(Aggregate);
			var categoryEncodingDefinition = _cartesianPlotDefinition()._getEncodingsDefinition()._getCategoryEncodingDefinition() as ICategoryEncodingDefinition;
			// Reversed copy of the category fields, so the last entry here is the first field as
			// defined.
			var categoryFields = ArrayExtensions.reverse(ArrayExtensions.slice(categoryEncodingDefinition._dataFieldDefinitions));
			var detailDefinitions = _cartesianPlotDefinition()._detailDefinitions();
			// Overlay details are left out of grouping; only the first remaining detail definition
			// is used below.
			var detailGroups = ArrayExtensions.filter(detailDefinitions, (v) => v._group != GroupType.Overlay);
			var detailGroupingData = GetFirstDetailDefinition();
			var result = new List<ICartesianPointDataModel>();
			foreach (var item_ in groups)
			{
				var xAxisDefinition = item_._x();
				var yAxisDefinition = item_._y();
				var xAxisValues = new List<AggregateValue>();
				var xDimensionValues = new IValueStore<AggregateValue, IDimensionValue>();
				// xAxisValues fixes the order in which points are emitted at the end. Ordinal axes
				// use keys joined from each dimension value, and other scales take the keys of
				// categoryModels.
				switch (xAxisDefinition._getDefinition()._getDefaultScaleType())
				{
					case ScaleType.Ordinal:
						foreach (var v in xAxisDefinition._dimensionValues())
						{
							var normalizedValue = JoinKey(v.Keys, v.rawValue);
							ArrayExtensions.Push(xAxisValues, normalizedValue);
							xDimensionValues._set(normalizedValue, v);
						}
						break;
					default:
						foreach (var model in categoryModels)
						{
							ArrayExtensions.Push(xAxisValues, model.Key);
						}
						break;
				}
				var yDimensionValues = new IValueStore<AggregateValue, IDimensionValue>();
				switch (yAxisDefinition._getDefinition()._getDefaultScaleType())
				{
					case ScaleType.Ordinal:
						foreach (var v in yAxisDefinition._dimensionValues())
						{
							yDimensionValues._set(v.rawValue, v);
						}
						break;
				}
				var xGroups = new List<DataFieldFilter>();
				var yGroups = new List<GroupingSpec>();
				var measures = new List<AggregateDefinition>();
				var query = QueryBuilderRegistry._defaultBuildInQueryBuilders()._dataSourceQuery(sourceData, null, _definition()._pluginCollection);
				// Grouping levels are nested in push order: first-detail grouping, then
				// non-overlay detail, then the category fields. Result nodes are unwrapped in that
				// same order further down.
				if (detailGroupingData != null)
				{
					ArrayExtensions.Push(yGroups, new GroupingSpec(new DataFieldDefinition(detailGroupingData._dataFieldDefinition, detailGroupingData._sortDefinition, null, null), null));
				}
				if (detailGroups.Count > 0)
				{
					var detailDefinition = ArrayExtensions.Get(detailGroups, 0);
					ArrayExtensions.Push(yGroups, new GroupingSpec(new DataFieldDefinition(detailDefinition._dataFieldDefinition, detailDefinition._sortDefinition, null, null), null));
				}
				if (categoryEncodingDefinition._excludeNulls)
				{
					// One filter covers all category fields and is added only when the category
					// encoding excludes nulls.
					ArrayExtensions.Push(xGroups, new DataFieldFilter(categoryFields, FilterDefinition._categoryFilter));
				}
				foreach (var v in categoryFields)
				{
					ArrayExtensions.Push(yGroups, new GroupingSpec(new DataFieldDefinition(v, categoryEncodingDefinition._sortDefinition, null, categoryEncodingDefinition._dateMode), null));
				}
				var yValueDefinition = item_._yValueDefinition();
				switch (yValueDefinition)
				{
					case IStockFieldDefinitions stockFields:
						{
							var fields = stockFields;
							var highField = fields._highFieldDefinition;
							var field1Aggregate = Aggregate.None;
							if (highField != null)
							{
								// The measure name doubles as the key that GetValueDimensionValues
								// reads. For a field named High the key is the Aggregate.None
								// string followed by "_High".
								highOpenCloseLowFieldName = ValueConverter.AggregateToString(field1Aggregate) + "_" + highField._dataField.Name;
								ArrayExtensions.Push(measures, new AggregateDefinition(highField, field1Aggregate, highOpenCloseLowFieldName));
							}
							var lowField = fields._lowFieldDefinition;
							if (lowField != null)
							{
								var field2FieldName = ValueConverter.AggregateToString(field1Aggregate) + "_" + lowField._dataField.Name;
								ArrayExtensions.Push(measures, new AggregateDefinition(lowField, field1Aggregate, field2FieldName));
							}
							var openField = fields._openFieldDefinition;
							if (openField != null)
							{
								var field3FieldName = ValueConverter.AggregateToString(field1Aggregate) + "_" + openField._dataField.Name;
								ArrayExtensions.Push(measures, new AggregateDefinition(openField, field1Aggregate, field3FieldName));
							}
							var closeField = fields._closeFieldDefinition;
							if (closeField != null)
							{
								var field4FieldName = ValueConverter.AggregateToString(field1Aggregate) + "_" + closeField._dataField.Name;
								ArrayExtensions.Push(measures, new AggregateDefinition(closeField, field1Aggregate, field4FieldName));
							}
							break;
						}
					case ITransactionFieldDefinition transactionFields:
						{
							var fields = transactionFields;
							highOpenCloseLowAggregate = Aggregate.None;
							highOpenCloseLowFieldName = ValueConverter.AggregateToString(highOpenCloseLowAggregate) + "_" + fields._transactionDataFieldDefinition._dataField.Name;
							ArrayExtensions.Push(measures, new AggregateDefinition(fields._transactionDataFieldDefinition, highOpenCloseLowAggregate, highOpenCloseLowFieldName));
							break;
						}
				}
				// Needs at least one category field, because an empty list has no last element to
				// index. Adding it as an unaggregated measure puts the category value on each
				// result item.
				var lastCategoryField = categoryFields[categoryFields.Count - 1];
				ArrayExtensions.Push(measures, new AggregateDefinition(lastCategoryField, Aggregate.None, ValueConverter.AggregateToString(Aggregate.None) + "_" + lastCategoryField._dataField.Name));
				ArrayExtensions.Push(measures, ArrayExtensions.toArray(CollectFieldDefinitions()));
				ArrayExtensions.Push(measures, ArrayExtensions.toArray(CollectTextFields()));
				ArrayExtensions.Push(measures, ArrayExtensions.toArray(CollectTooltipFields()));
				var queryResult = query.filter(xGroups).groupBy(yGroups).aggregate(measures).query();
				var nodes = new List<IDataNode>();
				// For a mirror group, only the children of the top group whose key equals the
				// mirror dimension's key are used. If none matches, nodes stays empty and the
				// group gets no points.
				if (detailGroupingData != null && item_ is IMirrorGroupDataModel mirror)
				{
					foreach (var groupNode in queryResult.groups)
					{
						if (DataValueEqualityComparer._dataValueTypeEqualityComparer._equalsWith(groupNode.Key, mirror._mirrorDimension()._key()))
						{
							nodes = groupNode._getChildren();
							break;
						}
					}
				}
				else
				{
					nodes = queryResult.groups;
				}
				// Filled by TraverseSeriesTree and keyed by x value, so the loop below can read
				// the points back per axis position.
				var pointsByKey = new IValueStore<AggregateValue, List<ICartesianPointDataModel>>();
				if (detailGroups.Count > 0)
				{
					var detailGroup = ArrayExtensions.Get(detailGroups, 0);
					// Each node at this level is one detail value. Its key is wrapped in a
					// DetailPointKey so points from different detail series stay distinct.
					foreach (var detailValue in nodes)
					{
						var grouping = new DetailPointKey(detailGroup, detailValue.Key);
						TraverseSeriesTree(item_, grouping, detailValue._getChildren(), categoryFields, xAxisDefinition, yAxisDefinition, xDimensionValues, yDimensionValues, pointsByKey);
					}
				}
				else
				{
					TraverseSeriesTree(item_, null, nodes, categoryFields, xAxisDefinition, yAxisDefinition, xDimensionValues, yDimensionValues, pointsByKey);
				}
				// X values with no entry in pointsByKey are skipped, so gaps produce no point.
				foreach (var xAxisValue in xAxisValues)
				{
					var values = pointsByKey._get(xAxisValue);
					if (values != null)
					{
						foreach (var v in values)
						{
							ArrayExtensions.Push(result, v);
							ArrayExtensions.Push(item_._points(), v);
						}
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Builds the value list for one result node in fixed order: high, low, open, close.
		/// </summary>
		protected override List<IDimensionValue> GetValueDimensionValues(IDataNode node, IValueEncoding valueEncoding, IDimension dimension, IValueStore<AggregateValue, IDimensionValue> dimensionValues)
		{
			var keys = new List<AggregateValue>();
			AggregateValue lowHighOpen = default(AggregateValue);
			string highOpenCloseLowFieldName = default(string);
			switch (valueEncoding)
			{
				case IStockFieldDefinitions _:
					{
						var fields = valueEncoding as IStockFieldDefinitions;

						var fieldDefinitions = new List<INumberDataFieldDefinition>()
						{
							fields._highFieldDefinition,
							fields._lowFieldDefinition,
							fields._openFieldDefinition,
							fields._closeFieldDefinition,
						};
						var agg = Aggregate.None;
						foreach (var v in fieldDefinitions)
						{
							switch (v)
							{
								case null:
									// A missing field still takes its slot, holding a default
									// AggregateValue, so the position of each later value does not
									// change.
									ArrayExtensions.Push(keys, lowHighOpen);
									break;
								default:
									{
										highOpenCloseLowFieldName = ValueConverter.AggregateToString(agg) + "_" + v._dataField.Name;
										ArrayExtensions.Push(keys, node.Item._get(highOpenCloseLowFieldName));
										break;
									}
							}
						}
						break;
					}
				case ITransactionFieldDefinition _:
					{
						var fields = valueEncoding as ITransactionFieldDefinition;
						var transactionField = fields._transactionDataFieldDefinition;
						// Same name format that CreatePoints used when it added the transaction
						// measure.
						highOpenCloseLowFieldName = ValueConverter.AggregateToString(Aggregate.None) + "_" + transactionField._dataField.Name;
						var transactionValue = node.Item._get(highOpenCloseLowFieldName);
						ArrayExtensions.Push(keys, transactionValue);
						// One transaction value fills all four slots, so the point has equal high,
						// low, open and close.
						ArrayExtensions.Push(keys, transactionValue);
						ArrayExtensions.Push(keys, transactionValue);
						ArrayExtensions.Push(keys, transactionValue);
						break;
					}
			}
			var result = new List<IDimensionValue>();
			foreach (var key in keys)
			{
				ArrayExtensions.Push(result, new DataValueItem(key, null, null));
			}
			// On an ordinal dimension, each raw key is swapped for every dimension value that
			// equals it. A key with no match drops out and a key matching two values adds both, so
			// the four slots line up only when each key matches exactly once.
			switch (dimension._getDefinition()._getDefaultScaleType())
			{
				case ScaleType.Ordinal:
					{
						var matches = new List<IDimensionValue>();
						foreach (var v in result)
						{
							foreach (var dimensionValue in dimension._dimensionValues())
							{
								if (DataValueEqualityComparer._dataValueTypeEqualityComparer._equalsWith(v.rawValue, dimensionValue.rawValue))
								{
									ArrayExtensions.Push(matches, dimensionValue);
								}
							}
						}
						result = matches;
						break;
					}
			}
			return result;
		}
		/// <summary>
		/// Tries the OHLC builder with the first X axis option, or null when none is defined. The
		/// base axis is used only when the builder returns null.
		/// </summary>
		protected override IDimension BuildPrimaryAxis(EncodingDefinition encoding, IDataSource dataSource)
		{
			var factory = new OhlcPointBuilder();
			var chartAxisDefinitions = _definition()._axisOptions;
			var aggregateAxis = ArrayExtensions.filter(chartAxisDefinitions, (v) => v.type == AxisType.X);
			var result = factory.build(encoding, aggregateAxis.Count > 0 ? ArrayExtensions.Get(aggregateAxis, 0) : null);
			if (result != null)
			{
				return result;
			}
			return base.BuildPrimaryAxis(encoding, dataSource);
		}
		/// <summary>
		/// Same as the primary axis, but uses the first Y axis option.
		/// </summary>
		protected override IDimension BuildSecondaryAxis(EncodingDefinition encoding, IDataSource dataSource)
		{
			var factory = new OhlcPointBuilder();
			var chartAxisDefinitions = _definition()._axisOptions;
			var aggregateAxis = ArrayExtensions.filter(chartAxisDefinitions, (v) => v.type == AxisType.Y);
			var result = factory.build(encoding, aggregateAxis.Count > 0 ? ArrayExtensions.Get(aggregateAxis, 0) : null);
			if (result != null)
			{
				return result;
			}
			return base.BuildSecondaryAxis(encoding, dataSource);
		}
		/// <summary>
		/// Returns null when HasCategoryValues rejects the inputs, or when the group's value
		/// definition is neither stock nor transaction. Either way, no point is created for that
		/// slice.
		/// </summary>
		protected override ICartesianPointDataModel CreatePoint(ICartesianGroupDataModel group, ISlice slice, IDimensionValue categoryValue, List<IDimensionValue> values, IPointKeyProvider keyProvider, IValueStore<string, AggregateValue> fieldValues = null)
		{
			if (!HasCategoryValues(categoryValue, values))
			{
				return null;
			}
			switch (group._yValueDefinition())
			{
				case IStockFieldDefinitions _:
				case ITransactionFieldDefinition _:
					{
						// The formatter is built with a null format and the chart's plugin
						// collection, then handed to the point.
						var formatter = StringFormatBuilders._defaultBuildInstringFormatBuilders()._stringFormating(null, _definition()._pluginCollection);
						return new OhlcPoint(this, group, slice, categoryValue, values, keyProvider, formatter, fieldValues);
					}
				default:
					return null;
			}
		}
	}
}
