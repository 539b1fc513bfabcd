/*
 * Extends the legend data-model updater by ordering the legend's items by their sort values,
 * according to the descriptor's sort definition. When there is no sort definition, the items keep
 * their existing order.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class LegendBuilderBase<T0, T1> : DataModelUpdater<T0, T1>
        where T0 : IItemizedLegend, ILegendDefinitionHost
        where T1 : ILegendDescriptor
    {
        public LegendBuilderBase(T0 legend, T1 definition) : base(legend, definition)
        {
        }

        protected void SortItems()
        {
            var sortPosition = this._definition._sortDefinition;
            if ((!(sortPosition == null)))
            {
                // An aggregated sort field is honored only if a sort-value policy can be built
                // from the plot area's plugins; otherwise sorting is skipped entirely.
                if ((!(sortPosition as IAggregatedDataField == null)))
                {
                    var plugins = this._legend._getDefinition()._getPlotDefinition()._getPlotAreaOption().plugins;
                    var pluginCollection = this._legend._getDefinition()._pluginCollection;
                    if ((LegendItemSortValuePlugin._default()._buildLegendItemSortValuePolicy(plugins, pluginCollection) == null))
                    {
                        return;
                    }
                }

                ArrayExtensions.Sort(this._legend._items(), (LegendItemBase a, LegendItemBase b) =>
                {
                    // Each item is cast to SortableLegendItem, so every item in the list must be
                    // of that type.
                    var item = (SortableLegendItem)a;
                    var item1 = (SortableLegendItem)b;
                    double sortValue = DataValueComparer2._defaultDataValueTypeComparer._compare(item._getSortValue(), item1._getSortValue());
                    // For descending order the comparer result is reversed and normalized to -1 or
                    // 1, while equal values stay 0.
                    if ((!sortPosition._isAscending))
                    {
                        if ((sortValue > 0))
                        {
                            sortValue = -1;
                        }
                        else
                        {
                            if ((sortValue < 0))
                            {
                                sortValue = 1;
                            }
                        }
                    }

                    return sortValue;
                });
            }
        }
    }
}
