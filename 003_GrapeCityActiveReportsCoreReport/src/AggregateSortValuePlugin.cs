/*
 * Provides the sort value for a legend item when the legend is sorted by an aggregated data field.
 * It gathers the data slices of every point view related to the item and merges them into one
 * indexed slice. That slice goes to the default aggregator together with the field and aggregate
 * named by the sort definition. The plugin answers three interface names through queryInterface
 * and returns itself as its own sort-value builder, and a shared instance is exposed as
 * defaultPlugin.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class AggregateSortValuePlugin : ILegendSortValueBuilder, ILegendSortValuePolicyHost, IInterfaceQuery, IPlugin
    {
        public AggregateSortValuePlugin()
        {
            Name = TextResources.DecodeText("din", 62743);
            Type = TextResources.DecodeText("uhZ", 57889);
            priority = ChartDataLoader.GetDoubleValue(0);
        }

        public ILegendSortValueBuilder _buildSortValuePolicy()
        {
            return this;
        }

        /// <summary>
        /// Only IndexedDataSource slices are kept, and each one must have a schema equal to that of
        /// the previously accepted slice. Their indexes are appended in order with duplicates kept,
        /// and the result wraps the last accepted items source. When no slice is accepted the
        /// result is null.
        /// </summary>
        private ISlice MergeSlices(List<ISlice> a)
        {
            var b = new List<int>();
            ItemsSourceCollection c=null;
            foreach (var d in a)
            {
                if(!(d is IndexedDataSource)){
                    continue;
                }
                var e = (IndexedDataSource)d;
                if (c != null && !(e._itemsDataSource._schema.equalsWith(c._schema)))
                {
                    continue;
                }
                c = e._itemsDataSource;
                foreach (var f in (d as IndexedDataSource)._indexes)
                {
                    ArrayExtensions.Push(b, new[] { f });
                }
            }
            return c != null ? new IndexedDataSource(c, b) : null;
        }

        /// <summary>
        /// Any other pairing of item and sort definition yields null, so no sort value is produced.
        /// </summary>
        public AggregateValue _buildSortValue(ILegendItemData a, ISortDefinition b)
        {
            if (a is ILegendItem && b is IAggregatedDataField)
            {
                var c = (IAggregatedDataField)b;
                var d = (ILegendItem)a;
                var e = MergeSlices(ArrayExtensions.Map(d._getRelatedPointViews(), f => f._dataSlices));
                return OptionsAggregator._defaultAggregate._aggregate(e, c._dataField, c._aggregate);
            }
            return null;
        }

        public static readonly AggregateSortValuePlugin defaultPlugin = new AggregateSortValuePlugin();

        public string Name { get; private set; }

        public string Type { get; private set; }
        
        public double priority { get; private set; }

        public IInterfaceQuery queryInterface(string a)
        {
            return a == TextResources.DecodeText("ihM", 59052) || a == TextResources.DecodeText("yVt", 57717) || a == TextResources.DecodeText("yJt", 60563) ? this : null;
        }
    }
}
