/*
 * Adds in-place item sorting to legend initializers whose legend is a list of sortable items.
 * SortItems takes the sort definition from the descriptor at index ChartDataLoader.GetIntValue(0).
 * When that definition is set, it sorts legend.__items with SortComparer, which compares each
 * item's sort value through the default data value comparer. For an aggregated sort field, it
 * first asks LegendItemSortValuePlugin for a policy built from the plot area's plugins and the
 * definition's plugin collection.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class LegendBuilderBase2<TLegend, TDescriptor, TItem> : LegendInitializerBase<TLegend, TDescriptor> where TLegend : ChartItemListBase<TItem> where TDescriptor : ILegendDescriptor where TItem : SortableLegendItem
    {
        public LegendBuilderBase2(TLegend legend, List<TDescriptor> definitions) : base(legend, definitions)
        {
        }

        protected void SortItems()
        {
            List<IPluginConfig> plugins = default;
            PluginCollection pluginCollection = default;

            var comparer = new SortComparer();
            comparer.sortDefinition = ArrayExtensions.Get<TDescriptor>(definitions, ChartDataLoader.GetIntValue(0))._sortDefinition;
            // With no sort definition the items keep their current order.
            if (comparer.sortDefinition != null)
            {
                if ((object) comparer.sortDefinition is IAggregatedDataField)
                {
                    plugins = legend._getDefinition()._getPlotDefinition()._getPlotAreaOption().plugins;
                    pluginCollection = legend._getDefinition()._pluginCollection;

                    // When the plugin builds no policy, the method returns before sorting and the
                    // item order is unchanged.
                    if (LegendItemSortValuePlugin._default()._buildLegendItemSortValuePolicy(plugins, pluginCollection) == null)
                    {
                        return;
                    }
                }

                ArrayExtensions.Sort<TItem>(legend.__items, new Func<TItem, TItem, double>(comparer.Compare));
            }
        }

        private sealed class SortComparer
        {
            public ISortDefinition sortDefinition;

            public SortComparer()
            {
            }

            /// <summary>
            /// Ascending definitions return the default comparer's result as is. For descending
            /// ones, a result above ChartDataLoader.GetDoubleValue(0) is replaced by
            /// GetDoubleValue(26) and one below it by GetDoubleValue(1). A result equal to it is
            /// returned unchanged.
            /// </summary>
            internal double Compare(TItem left, TItem right)
            {
                double result = DataValueComparer2._defaultDataValueTypeComparer._compare(left._getSortValue(), right._getSortValue());
                if (!sortDefinition._isAscending)
                {
                    if (result > ChartDataLoader.GetDoubleValue(0))
                    {
                        result = ChartDataLoader.GetDoubleValue(26);
                    }
                    else if (result < ChartDataLoader.GetDoubleValue(0))
                    {
                        result = ChartDataLoader.GetDoubleValue(1);
                    }
                }

                return result;
            }
        }
    }
}
