/*
 * Turns a chart column's raw values into an index-addressed data source and groups its rows into a
 * tree of pivot groups. ItemsDataSourceBuilder flattens each value into a property dictionary,
 * builds a schema and wraps both in an ItemsSourceCollection, whose index list decides which items
 * are visible. GroupingsBuilder takes the first grouping spec, filters the source, buckets item
 * indexes by a key from SingleFieldGroupKeyBuilder or MultiFieldGroupKeyBuilder, and makes one
 * PivotGroup per bucket. GroupSorter then orders those groups, which are attached to the parent
 * and grouped again by the remaining specs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GrapeCity.ActiveReports;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Holds the full item list and schema plus an index list naming which item positions this
    /// source exposes, so slices and groups can share the same items and differ only in indexes.
    /// </summary>
    internal class ItemsSourceCollection : IDataSource, IValueEquatable<IDataSource>
    {
        private List<object> itemsValue;
        private List<int> indexesValue;
        private ISchema schemaValue;
        /// <summary>
        /// The stored item list; it can only be set from the constructor.
        /// </summary>
        public List<object> _items
        {
            get
            {
                return itemsValue;
            }
            private set
            {
                itemsValue = value;
            }
        }
        /// <summary>
        /// The live index list itself; unlike _indexes it is returned and replaced without slicing.
        /// </summary>
        public List<int> __indexes
        {
            get
            {
                return indexesValue;
            }
            set
            {
                indexesValue = value;
            }
        }
        /// <summary>
        /// _items must be assigned before _reIndexes, because a null index list is rebuilt from the
        /// item count.
        /// </summary>
        public ItemsSourceCollection(List<object> items, List<int> indexes, ISchema schema)
        {
            _items = items;
            _reIndexes(indexes);
            _schema = schema;
        }
        /// <summary>
        /// Returns this instance, so callers asking for the underlying data source get the
        /// collection itself.
        /// </summary>
        public IDataSource _dataSource
        {
            get
            {
                return this;
            }
        }
        /// <summary>
        /// Counts exposed indexes rather than items, so a source built with a partial index list
        /// reports only that many rows.
        /// </summary>
        public double _length
        {
            get
            {
                return __indexes.Count;
            }
        }
        /// <summary>
        /// Hands out the result of slicing the stored index list instead of the list object.
        /// </summary>
        public List<int> _indexes
        {
            get
            {
                return ArrayExtensions.slice<int>(__indexes);
            }
        }
        /// <summary>
        /// Replaces the index list; given null, it maps each item to its own position, so a fresh
        /// source over three items exposes indexes 0, 1 and 2 in item order.
        /// </summary>
        public void _reIndexes(List<int> indexes)
        {
            if (indexes == null) {
                __indexes = ArrayExtensions.Map<int, object>(_items, (object item, int index) => {
                    return index;
                });
            }
            else
            {
                __indexes = indexes;
            }
        }
        /// <summary>
        /// Wraps a range of the index list in an IndexedDataSource over this collection; the items
        /// themselves are never sliced.
        /// </summary>
        public ISlice _slice(int? start = null, int? end = null)
        {
            // Both bounds are used only when both are present and not below the loader's
            // lower-bound constant.
            if (start != null && end != null && start.Value >= ChartDataLoader.GetIntValue(0) && end.Value >= ChartDataLoader.GetIntValue(0))
            {
                return new IndexedDataSource(this, ArrayExtensions.slice<int>(__indexes, start.Value, end.Value));
            }
            // With only a usable start, everything from start onward is kept; an end given without
            // a valid start is ignored.
            if (start != null && start.Value >= ChartDataLoader.GetIntValue(0))
            {
                return new IndexedDataSource(this, ArrayExtensions.slice<int>(__indexes, start.Value));
            }
            // Any other combination yields an IndexedDataSource over the sliced full index list.
            return new IndexedDataSource(this, ArrayExtensions.slice<int>(__indexes));
        }
        public ISchema _schema
        {
            get
            {
                return schemaValue;
            }
            private set
            {
                schemaValue = value;
            }
        }
        /// <summary>
        /// Equality is by reference only; two collections with the same items and indexes are not
        /// equal.
        /// </summary>
        public bool equalsWith(IDataSource other)
        {
            return this == other;
        }
    }
}
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Builds ItemsSourceCollection instances, either from a data column or by rewrapping an
    /// existing indexed slice.
    /// </summary>
    internal class ItemsDataSourceBuilder : IDataSourceBuilder, IInterfaceQuery
    {
        /// <summary>
        /// Copies every readable property of each value into a string-keyed dictionary, one per
        /// value and in input order; the property-listing flags come from loader constants.
        /// </summary>
        private List<object> ToDictionaries(List<object> values)
        {
            List<object> result = new List<object>();
            foreach (object item in values)
            {
                Dictionary<string, object> entry = new Dictionary<string, object>();
                foreach (string property in EnumHelpers.properties(item, ChartDataLoader.GetIntValue(1) != 0, ChartDataLoader.GetIntValue(1) != 0, ChartDataLoader.GetIntValue(1) != 0, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0))
                {
                    DictionaryExtensions.SetEntry<string, object>(entry, property, EnumHelpers.getPropertyValue(item, property));
                }
                ArrayExtensions.Push<object>(result, entry);
            }
            return result;
        }
        /// <summary>
        /// Flattens the column's values first so the schema builder and the collection both see the
        /// same dictionary rows; a null index list makes every row visible.
        /// </summary>
        public IDataSource _buildDataSource(IDataColumn column, PluginCollection plugins)
        {
            DataSchemaBuilder schemaBuilder = new DataSchemaBuilder();
            List<object> items = ToDictionaries(column.values);
            ISchema schema = schemaBuilder._buildDataSchema(items, column, plugins);
            return new ItemsSourceCollection(items, null, schema);
        }
        /// <summary>
        /// Only an IndexedDataSource can be rebuilt: the new collection reuses its underlying items
        /// and schema and takes the slice's indexes, and any other slice type gives null.
        /// </summary>
        public IDataSource _buildDataSourceWithSlices(ISlice slice)
        {
            if (slice is IndexedDataSource)
            {
                IndexedDataSource indexed = slice as IndexedDataSource;
                return new ItemsSourceCollection(indexed._itemsDataSource._items, indexed._indexes, indexed._itemsDataSource._schema);
            }
            return null;
        }
        /// <summary>
        /// Answers a single interface name with this builder and every other name with null.
        /// </summary>
        public IInterfaceQuery queryInterface(string name)
        {
            if ((name == (TextResources.DecodeText("", 61302))))
            {
                return this;
            }
            return null;
        }
        public ItemsDataSourceBuilder()
        {
        }
        public static readonly ItemsDataSourceBuilder _defaultDataSourceBuilder = new ItemsDataSourceBuilder();
    }
}
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Collects the item indexes that share one grouping key, in the order they were added.
    /// </summary>
    internal class GroupBucket<T>
    {
        private T keyValue;
        private List<int> indexList;
        /// <summary>
        /// A bucket is created for the first item with a new key, so its index list is never empty.
        /// </summary>
        public GroupBucket(T key, int index)
        {
            Key = key;
            Indexes = new List<int>(){index};
        }
        public T Key
        {
            get
            {
                return keyValue;
            }
            private set
            {
                keyValue = value;
            }
        }
        public List<int> Indexes
        {
            get
            {
                return indexList;
            }
            private set
            {
                indexList = value;
            }
        }
        public void Add(int index)
        {
            ArrayExtensions.Push<int>(Indexes, index);
        }
    }
}
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Builds one level of pivot groups per call and recurses to build the levels below it.
    /// </summary>
    internal class GroupingsBuilder
    {
        /// <summary>
        /// Creates the group over its slice, then for each grouping field converts that field over
        /// the slice's items and stores the result on group.Item under the field's name.
        /// </summary>
        private PivotGroup CreateGroup(AggregateValue key, IndexedDataSource slices, IDataNode parent, List<IDataFieldDefinition> fieldDefinitions)
        {
            PivotGroup group = new PivotGroup(key, slices, parent, fieldDefinitions);
            foreach (IDataFieldDefinition fieldDefinition in fieldDefinitions)
            {
                AggregateValue value = DataFieldValueConverter._toValue(fieldDefinition._dataField, slices._items);
                group.Item._set(fieldDefinition._dataField._name, value);
            }
            return group;
        }
        /// <summary>
        /// Filters the source, buckets filtered rows by key in first-seen order, turns each bucket
        /// into a PivotGroup and sorts the groups.
        /// </summary>
        private List<IDataNode> BuildGroups(IGroupKeyBuilder<AggregateValue> keyBuilder, IDataNode parent, IndexedDataSource source, GroupingSpec grouping, IAggregator aggregator, PluginCollection plugins)
        {
            List<string> fieldNames;
            List<IDataFieldDefinition> fieldDefinitions;
            List<PivotGroup> groups;
            fieldNames = new List<string>();
            fieldDefinitions = new List<IDataFieldDefinition>();
            // Date groupings contribute their single grouping field; multi groupings contribute
            // all of theirs. These names are passed to the filter and the definitions to
            // CreateGroup.
            if (grouping.groupingDefinition is IDateGroupingDefinition)
            {
                IDateGroupingDefinition dateGrouping = grouping.groupingDefinition as IDateGroupingDefinition;
                ArrayExtensions.Push<IDataFieldDefinition>(fieldDefinitions, dateGrouping._groupingFieldDefinition);
                ArrayExtensions.Push<string>(fieldNames, dateGrouping._groupingFieldDefinition._dataField._name);
            }
            else
            {
                if (grouping.groupingDefinition is IMultiGroupingDefinition)
                {
                    foreach (IDataFieldDefinition fieldDefinition in (grouping.groupingDefinition as IMultiGroupingDefinition)._groupingFieldDefinitions)
                    {
                        ArrayExtensions.Push<IDataFieldDefinition>(fieldDefinitions, fieldDefinition);
                        ArrayExtensions.Push<string>(fieldNames, fieldDefinition._dataField._name);
                    }
                }
            }
            DataFilter filter = new DataFilter(grouping.groupingDefinition._filterDefinition, fieldNames, plugins);
            // Grouping runs only over the filtered rows, so rows removed here appear in no group
            // at this level or below.
            IndexedDataSource filtered = filter._filter(source);
            // Maps each key to the position of its bucket, so repeated keys find their bucket
            // without scanning the list. For example, keys A, B, A at item indexes 0, 1, 2 give
            // buckets A:[0,2] and B:[1].
            IValueStore<AggregateValue, int?> bucketIndexes = new IValueStore<AggregateValue, int?>();
            List<GroupBucket<AggregateValue>> buckets = new List<GroupBucket<AggregateValue>>();
            ArrayExtensions.forEach<int>(filtered._indexes, (itemIndex) => {
                // itemIndex is a position in the underlying item list, not in the filtered index
                // list.
                object item = ArrayExtensions.Get<object>(filtered._itemsDataSource._items, itemIndex);
                AggregateValue key = keyBuilder._buildGroupingKey(item);
                int? bucketIndex = bucketIndexes._get(key);
                if (bucketIndex != null)
                {
                    ArrayExtensions.Get<GroupBucket<AggregateValue>>(buckets, bucketIndex.Value).Add(itemIndex);
                    return;
                }
                GroupBucket<AggregateValue> bucket = new GroupBucket<AggregateValue>(key, itemIndex);
                ArrayExtensions.Push<GroupBucket<AggregateValue>>(buckets, bucket);
                // Records the new bucket's position for this key, derived from the list count
                // after the push.
                bucketIndexes._set(key, buckets.Count - ChartDataLoader.GetIntValue(1));
            });
            groups = new List<PivotGroup>();
            foreach (var entry in buckets)
            {
                // Every group shares the filtered source's items and differs only in the bucket's
                // index list.
                PivotGroup group = CreateGroup(entry.Key, new IndexedDataSource(filtered._itemsDataSource, entry.Indexes), parent, fieldDefinitions);
                if (group != null)
                {
                    ArrayExtensions.Push<PivotGroup>(groups, group);
                }
            }
            // The sort runs before conversion, so the returned order is the sort definition's
            // order, or bucket order when there is no sort definition.
            new GroupSorter<PivotGroup>(grouping.groupingDefinition._sortDefinition, aggregator)._sort(groups);
            return ArrayExtensions.Map<IDataNode, PivotGroup>(groups, (PivotGroup sorted) => {
                return sorted;
            });
        }
        /// <summary>
        /// Builds the groups for the first spec in groupings, appends them to parent's children and
        /// recurses for the remaining specs; an empty spec list yields an empty list.
        /// </summary>
        public List<IDataNode> _buildGroupings(IndexedDataSource source, List<GroupingSpec> groupings, IDataNode parent, IAggregator aggregator, PluginCollection plugins)
        {
            GroupingSpec grouping;
            IGroupKeyBuilder<AggregateValue> keyBuilder = null;
            if (groupings.Count == 0)
            {
                return new List<IDataNode>();
            }
            // shift takes the first spec; the Count check below decides whether deeper levels are
            // built from what remains.
            grouping = ArrayExtensions.shift<GroupingSpec>(groupings);
            // Date groupings and multi groupings with one field key on that field; multi groupings
            // with several fields use a combined key.
            if (grouping.groupingDefinition is IDateGroupingDefinition)
            {
                IDateGroupingDefinition dateGrouping = grouping.groupingDefinition as IDateGroupingDefinition;
                keyBuilder = new SingleFieldGroupKeyBuilder(dateGrouping._groupingFieldDefinition, dateGrouping._dateMode);
            }
            else
            {
                if (grouping.groupingDefinition is IMultiGroupingDefinition)
                {
                    IMultiGroupingDefinition multiGrouping = grouping.groupingDefinition as IMultiGroupingDefinition;
                    if (multiGrouping._groupingFieldDefinitions.Count == ChartDataLoader.GetIntValue(1))
                    {
                        keyBuilder = new SingleFieldGroupKeyBuilder(ArrayExtensions.Get<IDataFieldDefinition>(multiGrouping._groupingFieldDefinitions, ChartDataLoader.GetIntValue(0)));
                    }
                    else
                    {
                        keyBuilder = new MultiFieldGroupKeyBuilder(multiGrouping._groupingFieldDefinitions);
                    }
                }
            }
            List<IDataNode> groups = BuildGroups(keyBuilder, parent, source, grouping, aggregator, plugins);
            // Without a parent the groups are only returned; with one they are also appended to
            // its existing children.
            if (parent != null)
            {
                List<IDataNode> children = parent._getChildren();
                ArrayExtensions.forEach<IDataNode>(groups, (child) => {
                    ArrayExtensions.Push<IDataNode>(children, child);
                });
            }
            // Each child is grouped over its own data slices and receives the sliced list of
            // remaining specs rather than the shared list, and becomes the parent of the next
            // level.
            if (groupings.Count > ChartDataLoader.GetIntValue(0))
            {
                foreach (IDataNode group in groups)
                {
                    _defaultGroupingsBuilder._buildGroupings((group._dataSlices as IndexedDataSource), ArrayExtensions.slice<GroupingSpec>(groupings), group, aggregator, plugins);
                }
            }
            return groups;
        }
        public GroupingsBuilder()
        {
        }
        public static readonly GroupingsBuilder _defaultGroupingsBuilder = new GroupingsBuilder();
    }
}
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Builds a grouping key from one field, truncating date values to the precision chosen by the
    /// date mode so that rows within the same unit share a key.
    /// </summary>
    internal class SingleFieldGroupKeyBuilder : IGroupKeyBuilder<AggregateValue>
    {
        private readonly IDataFieldDefinition fieldDefinition;
        private readonly System.Nullable<GrapeCity.DataVisualization.Options.DateMode> dateMode;
        public SingleFieldGroupKeyBuilder(IDataFieldDefinition fieldDefinition, System.Nullable<GrapeCity.DataVisualization.Options.DateMode> dateMode = null)
        {
            this.fieldDefinition = fieldDefinition;
            this.dateMode = dateMode;
        }
        /// <summary>
        /// Non-date values, and dates whose mode matches none of the checks below, are returned
        /// unchanged as the key.
        /// </summary>
        public AggregateValue _buildGroupingKey(object item)
        {
            ScriptDate date = default(ScriptDate);
            AggregateValue value = DataFieldValueConverter._toValue(fieldDefinition._dataField, item);
            if (DataValueConverter.IsDateTimeValue(value))
            {
                date = DataValueConverter.ToDateTimeValue(value);
                // A null dateMode becomes the enum's default value here, so the checks on mode
                // treat it as that value.
                int mode = (int)dateMode.GetValueOrDefault();
                if (mode == ChartDataLoader.GetIntValue(19))
                {
                    // Keeps only the year and fills the remaining components from loader
                    // constants, so all dates in one year give the same key.
                    return new ScriptDate(date.getFullYear(), ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(1));
                }
                if (mode == ChartDataLoader.GetIntValue(20))
                {
                    // Keeps year and month, with the day from a loader constant.
                    return new ScriptDate(date.getFullYear(), date.getMonth(), ChartDataLoader.GetDoubleValue(1));
                }
                if (mode == ChartDataLoader.GetIntValue(27) || mode == ChartDataLoader.GetIntValue(21))
                {
                    // Two distinct modes share the same year, month and day truncation.
                    return new ScriptDate(date.getFullYear(), date.getMonth(), date.getDate());
                }
                if (mode == ChartDataLoader.GetIntValue(14))
                {
                    // Each following mode keeps one more time component: through hours, then
                    // minutes, then seconds.
                    return new ScriptDate(date.getFullYear(), date.getMonth(), date.getDate(), date.getHours());
                }
                if (mode == ChartDataLoader.GetIntValue(3))
                {
                    return new ScriptDate(date.getFullYear(), date.getMonth(), date.getDate(), date.getHours(), date.getMinutes());
                }
                if (mode == ChartDataLoader.GetIntValue(1))
                {
                    return new ScriptDate(date.getFullYear(), date.getMonth(), date.getDate(), date.getHours(), date.getMinutes(), date.getSeconds());
                }
                // This check compares the nullable dateMode itself, so a null dateMode never
                // matches it even though mode above was taken from its default.
                if (dateMode == (GrapeCity.DataVisualization.Options.DateMode)ChartDataLoader.GetIntValue(0))
                {
                    return new ScriptDate(date.getFullYear(), date.getMonth(), date.getDate(), date.getHours(), date.getMinutes(), date.getSeconds(), date.getMilliseconds());
                }
            }
            return value;
        }
    }
}
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Combines several field values into one key so that rows match only when their joined text is
    /// equal.
    /// </summary>
    internal class MultiFieldGroupKeyBuilder : IGroupKeyBuilder<AggregateValue>
    {
        private readonly List<IDataFieldDefinition> fieldDefinitions;
        public MultiFieldGroupKeyBuilder(List<IDataFieldDefinition> fieldDefinitions)
        {
            this.fieldDefinitions = fieldDefinitions;
        }
        public AggregateValue _buildGroupingKey(object item)
        {
            List<AggregateValue> values = new List<AggregateValue>();
            foreach (IDataFieldDefinition fieldDefinition in fieldDefinitions)
            {
                AggregateValue value = DataFieldValueConverter._toValue(fieldDefinition._dataField, item);
                ArrayExtensions.Push<AggregateValue>(values, value);
            }
            // Joins the values in field-definition order with a decoded separator; swapping the
            // definition order changes every key.
            return ArrayExtensions.Join<AggregateValue>(values, (TextResources.DecodeText("", 62140)));
        }
    }
}
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Orders pivot groups either by their keys or by an aggregate computed over each group's rows.
    /// </summary>
    internal class GroupSorter<T>
        where T : PivotGroup
    {
        private readonly ISortDefinition sortDefinition;
        private readonly IAggregator aggregator;
        public GroupSorter(ISortDefinition sortDefinition, IAggregator aggregator)
        {
            this.sortDefinition = sortDefinition;
            this.aggregator = aggregator;
        }
        /// <summary>
        /// With no sort definition the list keeps its order; in both cases the same list object is
        /// returned.
        /// </summary>
        public List<T> _sort(List<T> items)
        {
            ISortDefinition definition = sortDefinition;
            if (definition != null)
            {
                ArrayExtensions.Sort<T>(items, (left, right) => {
                    return Compare(left, right, definition);
                });
                return items;
            }
            return items;
        }
        /// <summary>
        /// Only reached from _sort with a non-null definition, because _isAscending below is read
        /// without a null check.
        /// </summary>
        private double Compare(T left, T right, ISortDefinition definition)
        {
            AggregateValue leftValue = default(AggregateValue);
            AggregateValue rightValue = default(AggregateValue);
            double result = ChartDataLoader.GetDoubleValue(0);
            if (definition == null)
            {
                result = ChartDataLoader.GetDoubleValue(0);
            }
            else
            {
                // An aggregated sort computes the aggregate over each group's data slices and
                // compares those results.
                if (definition is IAggregatedDataField)
                {
                    IAggregatedDataField aggregatedField = definition as IAggregatedDataField;
                    leftValue = AggregateCalculator2._defaultAggregate._aggregate(aggregator, left._getDataSlices(), aggregatedField._dataField, aggregatedField._aggregate);
                    rightValue = AggregateCalculator2._defaultAggregate._aggregate(aggregator, right._getDataSlices(), aggregatedField._dataField, aggregatedField._aggregate);
                    result = DataValueComparer2._defaultDataValueTypeComparer._compare(leftValue, rightValue);
                }
                else
                {
                    // Otherwise the groups' keys are compared directly.
                    result = DataValueComparer2._defaultDataValueTypeComparer._compare(left.Key, right.Key);
                }
            }
            // For a descending sort a positive result and a negative result are each replaced by a
            // loader constant, while a zero result is kept, so equal groups stay equal.
            if (definition._isAscending == false)
            {
                if (result > ChartDataLoader.GetDoubleValue(0))
                {
                    result = ChartDataLoader.GetDoubleValue(26);
                }
                else
                {
                    if (result < ChartDataLoader.GetDoubleValue(0))
                    {
                        result = ChartDataLoader.GetDoubleValue(1);
                    }
                }
            }
            return result;
        }
    }
}
