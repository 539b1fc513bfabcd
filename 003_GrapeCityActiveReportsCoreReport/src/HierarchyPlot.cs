/*
 * Turns a data source into a tree of chart nodes for a hierarchical plot and exposes it both as a
 * root and as a flat point list. The constructor builds the tree with one grouped, aggregated
 * query: a single synthetic top-level group becomes the RootNode, and each further grouping level,
 * one per detail field, becomes a layer of DataNodes. When the detail encoding sets no sort of its
 * own, each node's children are then reordered by value. _points walks the finished tree depth
 * first.
 */
using System;
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.Data;
using GrapeCity.ActiveReports.Core.Data.Extensions;
using GrapeCity.DataVisualization.Model.Querying;
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.Toolkit;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{

    internal class HierarchyPlot : ChartSeriesBase, IHierarchicalPlot, IPlotData, IDataItemsHost, IInterfaceQuery
    {

        private readonly IHierarchyRootNode root;

        public override List<IDataPoint> _points()
        {
            return FlattenPoints(GetRoot());
        }

        public IHierarchyRootNode GetRoot()
        {
            return root;
        }

        public HierarchyPlot(IDataSource dataSource, IPlotDefinition2 definition) : base(dataSource, definition)
        {
            root = BuildRoot(dataSource);
            IMultiFieldDetailEncoding detail = _hierarchicalPlotDefinition()._detailDefinition();
            // Reordering applies only when neither a field sort nor a data-slice sort is set on
            // the detail encoding, so an explicit sort used by the query is not overridden.
            if (root != null && detail != null && detail._sortDefinition == null && detail._dataSliceSortDefinition == null)
            {
                List<IHierarchyValueNode> roots = new List<IHierarchyValueNode>
                {
                    root
                };
                TreeTraversal._traverseDFS<IHierarchyValueNode>(roots, delegate (IHierarchyValueNode node, int index)
                {
                    List<IHierarchyValueNode> list = node._getChildren();
                    // Returns y's value minus x's, with null treated as 0; for x=5 and y=2 it
                    // gives -3, which puts the larger value first under the usual
                    // negative-means-x-first convention. Only each node's own value is compared,
                    // not its summary.
                    Func<IHierarchyValueNode, IHierarchyValueNode, double> compare = delegate (IHierarchyValueNode x, IHierarchyValueNode y)
                    {
                        double? num = y._value();
                        double? num2 = x._value();
                        if (!num.HasValue)
                        {
                            num = 0.0;
                        }
                        if (!num2.HasValue)
                        {
                            num2 = 0.0;
                        }
                        return (num - num2).Value;
                    };
                    ArrayExtensions.Sort(list, compare);
                }, 0);
            }
        }

        public IHierarchicalPlotDefinition _hierarchicalPlotDefinition()
        {
            return _definition() as IHierarchicalPlotDefinition;
        }

        private List<IDataPoint> FlattenPoints(IHierarchyValueNode node)
        {
            if (node == null)
            {
                return new List<IDataPoint>();
            }
            List<IDataPoint> list = new List<IDataPoint>
            {
                node
            };
            foreach (IHierarchyValueNode item in node._getChildren())
            {
                if (item != null)
                {
                    // Pre-order flattening: a root with children A (holding A1) and B yields root,
                    // A, A1, B; null children are skipped, and a null root gives an empty list.
                    ArrayExtensions.Push(list, ArrayExtensions.toArray(FlattenPoints(item)));
                }
            }
            return list;
        }

        protected IHierarchyRootNode BuildRoot(IDataSource dataSource)
        {
            IHierarchicalPlotDefinition definition = _hierarchicalPlotDefinition();
            IAggregatedValueEncoding plotDefinition = definition._valueDefinition();
            // Without a value encoding no tree is built and the plot has no points.
            if (plotDefinition == null)
            {
                return null;
            }
            IFormatter formatter = StringFormatBuilders._defaultBuildInstringFormatBuilders()._stringFormating(null, definition._pluginCollection);
            IHierarchyRootNode rootNode = null;
            IMultiFieldDetailEncoding detail = definition._detailDefinition();
            // A tree is built only when at least one detail field exists; otherwise the root stays
            // null.
            if (detail != null && detail._dataFieldDefinitions.Count > 0)
            {
                List<IDataFieldDefinition> dataFields = detail._dataFieldDefinitions;
                IQueryBuilder builder = QueryBuilderRegistry._defaultBuildInQueryBuilders()._dataSourceQuery(dataSource, null, _definition()._pluginCollection);
                string text = "";
                UnknownDataField groupField = new UnknownDataField(text, null);
                double num = 0.0;
                // Picks a group field name absent from the schema, trying the empty name first and
                // then 1, 2 and so on, so the synthetic grouping cannot collide with a real field.
                while (DictionaryExtensions.GetOrDefault(dataSource._schema._fields, groupField.Name) != null)
                {
                    num += 1.0;
                    groupField = new UnknownDataField(text + num, null);
                }
                FieldDefinition groupDefinition = new FieldDefinition(groupField, null, null);
                List<SortSpec> list = new List<SortSpec>();
                list.Add(new SortSpec(detail._dataSliceSortDefinition, ArrayExtensions.Get(dataFields, 0)));
                List<GroupingSpec> list2 = new List<GroupingSpec>();
                // Grouping levels are the synthetic field first, then each detail field in order
                // with the detail's field sort, so tree depth below the root equals the number of
                // detail fields.
                list2.Add(new GroupingSpec(new DataFieldDefinition(groupDefinition, null, null, null), null));
                foreach (IDataFieldDefinition item in dataFields)
                {
                    list2.Add(new GroupingSpec(new DataFieldDefinition(item, detail._sortDefinition, null, null), null));
                }
                IDataFieldDefinition valueField = plotDefinition._getDataFieldDefinition();
                List<AggregateDefinition> list3 = new List<AggregateDefinition>();
                Aggregate? aggregate = plotDefinition._getAggregate();
                if (!aggregate.HasValue)
                {
                    aggregate = default(Aggregate);
                }
                // This label names the value aggregate and is later used to read each group's
                // value from its Item; it joins the aggregate's text and the value field name with
                // an underscore.
                string label = ValueConverter.AggregateToString(aggregate.Value) + "_" + valueField._dataField.Name;
                list3.Add(new AggregateDefinition(valueField, aggregate.Value, label));
                // The remaining aggregates are default aggregates of each detail field plus the
                // fields collected for encodings, text and tooltips, so they are carried in each
                // group's Item, which becomes the node's value store.
                ArrayExtensions.Push(list3, ArrayExtensions.toArray(BuildAggregates(dataFields)));
                ArrayExtensions.Push(list3, ArrayExtensions.toArray(CollectFieldDefinitions()));
                ArrayExtensions.Push(list3, ArrayExtensions.toArray(CollectTextFields()));
                ArrayExtensions.Push(list3, ArrayExtensions.toArray(CollectTooltipFields()));
                DataQuery query = builder.orderBy(list).groupBy(list2).aggregate(list3)
                    .query();
                // Only a result with exactly one top-level group is accepted; any other count
                // leaves the root null.
                if (query.groups.Count != 1)
                {
                    return rootNode;
                }
                IDataNode group = ArrayExtensions.Get(query.groups, 0);
                // The root has an empty name, no parent and no key, and takes the top-level
                // group's value and item.
                rootNode = new RootNode(this, "", null, plotDefinition, dataSource._slice(null, null), null, group.Item._get(label), group.Item);
                TreeTraversal._traverseGrouping<IHierarchyValueNode, IDataNode>(group._getChildren(), rootNode, 0, delegate (IHierarchyValueNode parent, IDataNode node, int depth)
                {
                    if (parent == null)
                    {
                        return null;
                    }
                    string format = null;
                    if (formatter != null)
                    {
                        // depth indexes dataFields, so the key is formatted with the format of the
                        // detail field at that grouping level; without a formatter the key's text
                        // or an empty string is used.
                        format = formatter.format(ArrayExtensions.Get(dataFields, depth)._format, node.Key, null);
                    }
                    else
                    {
                        format = ((node.Key != null) ? node.Key.toString() : "");
                    }
                    DataNode child = new DataNode(format, parent, plotDefinition, node._dataSlices, node.Key, node.Item._get(label), node.Item);
                    // The new node is added to its parent's child list and also returned from the
                    // callback.
                    ArrayExtensions.Push(parent._getChildren(), new IHierarchyValueNode[] { child });
                    return child;
                });
            }
            return rootNode;
        }

        protected List<AggregateDefinition> BuildAggregates(List<IDataFieldDefinition> fields)
        {
            List<AggregateDefinition> list = new List<AggregateDefinition>();
            foreach (IDataFieldDefinition item in fields)
            {
                // Each detail field gets the default aggregate, labelled with the same aggregate
                // text, underscore, field name scheme as the value label.
                Aggregate value = default(Aggregate);
                string value2 = ValueConverter.AggregateToString(value) + "_" + item._dataField.Name;
                list.Add(new AggregateDefinition(item, value, value2));
            }
            return list;
        }

    }

}
