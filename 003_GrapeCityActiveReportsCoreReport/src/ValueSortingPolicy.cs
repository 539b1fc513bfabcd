/*
 * Keeps legend items in their existing order, reversing it only for Descending. It serves as its
 * own builder through a single shared instance and builds a sorter only for chart legend
 * containers and LegendModel2 legends.
 */
using GrapeCity.DataVisualization.Options;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
#pragma warning disable CS1591
    internal class ValueSortingPolicy : ILegendItemSorter, IInterfaceQuery, ILegendItemSorterBuilderHost
    {
        public static readonly ValueSortingPolicy _defaultLegendItemSortingPolicy = new ValueSortingPolicy();

        protected ValueSortingPolicy()
        {
        }

        public ILegendItemSorter build(ILegend args)
        {
            if (args is ChartLegendContainer || args is LegendModel2)
            {
                return this;
            }

            return null;
        }

        public List<ILegendItemView> Sort(IPlotView2 arg0,
            List<ILegendItemView> items,
            LegendOption3 opts)
        {
            // Ascending, Reverse and SpecifiedOrder all leave the list untouched; only Descending
            // reverses it.
            switch (opts.sortOrder)
            {
                case SortOrder.Descending:
                    ArrayExtensions.reverse(items);
                    break;
            }

            return items;
        }

        public IInterfaceQuery queryInterface(string oid)
        {
            // Same interface id as the title policy and the sorting policy plugin type.
            if (oid == "LegendItemSortingPolicy")
            {
                return this;
            }
            else
            {
                return null;
            }
        }
    }
}
