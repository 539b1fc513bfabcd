/*
 * Runs a pivot-style query over an items source: it filters and sorts a slice of its indexes and
 * records the requested field names. It then either builds a grouping tree and aggregates each
 * node or, with no groupings, produces flat records. The filter, sort, grouping, select and
 * aggregate specs from PivotQueryBase are consumed in that order, and query resets them all
 * afterwards. All aggregation goes through AggregateCalculator2 with the aggregator obtained for
 * the plugin context at construction.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Data;
using GrapeCity.DataVisualization.Options;
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class PivotQuery : PivotQueryBase
	{
		protected readonly PluginCollection queryContext;
		private ItemsSourceCollection mItemsSource;
		private IAggregator mAggregator;

		public PivotQuery(ItemsSourceCollection itemsSource, PluginCollection context)
		{
			mItemsSource = itemsSource;
			queryContext = context;
			mAggregator = AggregatorBuilders._defaultBuildInAggregatorBuilders()._getAggregator(queryContext);
		}

		public override DataQuery query()
		{
			var query = new DataQuery();
			// Starts with every index the items source exposes; each filter and then each sort
			// replaces the slice, so they apply in list order and each sees the previous result.
			var dataSlice = new IndexedDataSource(mItemsSource, mItemsSource._indexes);
			foreach (var filter in Filters)
				dataSlice = _filter(filter, dataSlice);
			foreach (var sort in SortItems)
				dataSlice = _sort(sort, dataSlice);
			foreach (var grouping in Groupings)
				ArrayExtensions.Push(query.info.groupFields, new[] { grouping.groupingField });
			foreach (var aggregateField in AggregateFields)
				ArrayExtensions.Push(query.info.aggregateFields, new[] { aggregateField.aggregateField });
			foreach (var selectField in SelectFields)
				ArrayExtensions.Push(query.info.selectFields, new[] { selectField.dataFieldDefinition._dataField.Name });

			List<IDataNode> groups = _buildGroupings(ArrayExtensions.slice(Groupings), dataSlice, null);
			if (groups.Count > 0)
			{
				// Walks the group tree depth-first with _handleGroup, which stores aggregate and
				// select values on the nodes it visits.
				TreeTraversal._traverseDFS(groups, _handleGroup, 0);
				foreach (var group in groups)
					ArrayExtensions.Push(query.groups, new[] { group });
			}
			else
			{
				//aggregate
				query.items = _aggregate(SelectFields, dataSlice);
				// No records means either no select fields or no rows; then one record over the
				// whole slice carries the aggregates, so 3 rows with one aggregate field yield a
				// single record holding that one value.
				if (query.items.Count == 0)
				{
					var item = new PivotRecord(dataSlice);
					for (int j = 0; j < AggregateFields.Count; j++)
					{
						var aggregateField = ArrayExtensions.Get(AggregateFields, j);
						var aggregateName = aggregateField.aggregateField;
						var aggregateValue = _handleAggregate(aggregateField, dataSlice);
						item.Item._set(aggregateName, aggregateValue);
					}
					ArrayExtensions.Push(query.items, new IDataSliceSource[] { item });
				}
				else
				{
					// Otherwise each per-row record gets its aggregates computed over its own
					// one-row slice.
					for (int i = 0; i < query.items.Count; i++)
					{
						var item = ArrayExtensions.Get(query.items, i);
						for (int j = 0; j < AggregateFields.Count; j++)
						{
							var aggregateField = ArrayExtensions.Get(AggregateFields, j);
							var aggregateName = aggregateField.aggregateField;
							var aggregateValue = _handleAggregate(aggregateField, item._dataSlices as IndexedDataSource);
							item.Item._set(aggregateName, aggregateValue);
						}
					}
				}
			}
			//empty arrays:
			Groupings = new List<GroupingSpec>();
			SortItems = new List<SortSpec>();
			Filters = new List<DataFieldFilter>();
			SelectFields = new List<DataFieldSpec>();
			AggregateFields = new List<AggregateDefinition>();
			return query;
		}
		private IndexedDataSource _filter(DataFieldFilter filter, IndexedDataSource dataSlice)
		{
			var filterDefinition = filter.filterDefinition;
			var fields = ArrayExtensions.Map<string, IDataFieldDefinition>(filter.dataFieldDefinitions, (d) => d._dataField.Name);
			return new DataFilter(filterDefinition, fields, queryContext)._filter(dataSlice);
		}
		private IndexedDataSource _sort(SortSpec sort, IndexedDataSource dataSlice)
		{
			var sorter = new SeriesSorter(sort.sortDefinition, sort.dataFieldDefinition);
			return sorter.SortItems(dataSlice);
		}
		/// <summary>
		/// An empty grouping list yields no nodes, which sends query down the flat record path.
		/// </summary>
		private List<IDataNode> _buildGroupings(List<GroupingSpec> groupings, IndexedDataSource dataSlices, IDataNode parent = null)
		{
			if (groupings.Count <= 0)
				return new List<IDataNode>();
			return GroupingsBuilder._defaultGroupingsBuilder._buildGroupings(dataSlices, groupings, parent, mAggregator, queryContext);
		}
		/// <summary>
		/// Builds one record per index, each over a one-row slice, reading every select field with
		/// Aggregate.None; so 4 rows and 2 select fields give 4 records with 2 values each.
		/// </summary>
		private List<IDataSliceSource> _aggregate(List<DataFieldSpec> selectFields, IndexedDataSource dataSlices)
		{
			List<IDataSliceSource> list = new List<IDataSliceSource>();
			if (selectFields.Count > 0)
			{
				ArrayExtensions.forEach(dataSlices._indexes, (index) =>
				{
					var dataSlice = new IndexedDataSource(dataSlices._itemsDataSource, new List<int>() { index });
					var item = new PivotRecord(dataSlice);
					foreach (var selectField in selectFields)
					{
						var aggregateName = selectField.dataFieldDefinition._dataField.Name;
						var aggregateValue = AggregateCalculator2._defaultAggregate._aggregate(mAggregator, dataSlice, selectField.dataFieldDefinition._dataField, Aggregate.None);
						item.Item._set(aggregateName, aggregateValue);
					}
					ArrayExtensions.Push(list, new IDataSliceSource[] { item });
				});
			}
			return list;
		}
		private AggregateValue _handleAggregate(AggregateDefinition aggregateField, IndexedDataSource dataSlices)
		{
			return AggregateCalculator2._defaultAggregate._aggregate(mAggregator, dataSlices, aggregateField.dataFieldDefinition._dataField, aggregateField.aggregate);
		}
		/// <summary>
		/// Stores aggregates under their aggregate names and select fields under their field names
		/// in the same store, so a select field whose name equals an aggregate name overwrites that
		/// aggregate.
		/// </summary>
		private void _handleGroup(IDataNode group, int level)
		{
			foreach (var aggregateField in AggregateFields)
			{
				var aggregateName = aggregateField.aggregateField;
				var aggregateValue = _handleAggregate(aggregateField, group._dataSlices as IndexedDataSource);
				group.Item._set(aggregateName, aggregateValue);
			}
			foreach (var selectField in SelectFields)
			{
				var aggregateName = selectField.dataFieldDefinition._dataField.Name;
				var aggregateValue = AggregateCalculator2._defaultAggregate._aggregate(mAggregator, group._dataSlices as IndexedDataSource, selectField.dataFieldDefinition._dataField, Aggregate.None);
				group.Item._set(aggregateName, aggregateValue);
			}
		}
	}
}
