/*
 * Sorts legend items by title and serves as its own builder through a single shared instance. It
 * builds a sorter only for itemized legends. Reverse flips the list order. Ascending compares
 * titles with locale comparison, while Descending and SpecifiedOrder use the reversed comparison.
 * Any other order leaves the list as given, and the method returns the same list object it
 * received.
 */
using GrapeCity.DataVisualization.Options;
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
#pragma warning disable CS1591
    internal class TitleSortingPolicy : ILegendItemSorter, IInterfaceQuery, ILegendItemSorterBuilderHost
    {
        /// <summary>
        /// The constructor is protected, so outside subclasses this field is the one instance.
        /// </summary>
        public static readonly TitleSortingPolicy _defaultLegendItemSortingPolicy = new TitleSortingPolicy();

        protected TitleSortingPolicy()
        {
        }

        public ILegendItemSorter build(ILegend args)
        {
            // Returning null lets a registry fall through to the next host.
            if (args is IItemizedLegend)
            {
                return this;
            }
            else
            {
                return null;
            }
        }

        public List<ILegendItemView> Sort(IPlotView2 arg0,
            List<ILegendItemView> items,
            LegendOption3 opts)
        {
            switch (opts.sortOrder)
            {
                case SortOrder.Reverse:
                    ArrayExtensions.reverse(items);
                    break;

                case SortOrder.Ascending:
                    ArrayExtensions.Sort(items, (a,
                        b) =>
                    {
                        // A null title counts as an empty string, so it sorts before non-empty
                        // titles in ascending order.
                        var as1 = a.title ?? "";
                        var bs = b.title ?? "";

                        return StringExtensions.localeCompare(as1, bs);
                    });
                    break;

                case SortOrder.Descending:
                // SpecifiedOrder shares the descending title comparison here.
                case SortOrder.SpecifiedOrder:
                    ArrayExtensions.Sort(items, (a,
                        b) =>
                    {
                        var as1 = a.title ?? "";
                        var bs = b.title ?? "";

                        return StringExtensions.localeCompare(bs, as1);
                    });
                    break;
            }

            return items;
        }

        public IInterfaceQuery queryInterface(string oid)
        {
            // The id matches the plugin type used by LegendItemSortingPolicyPlugin.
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
