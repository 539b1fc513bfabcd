/*
 * Base for legend items that can be sorted and linked to chart points. When the legend sorts by an
 * aggregated data field, the sort value comes from a plugin-built policy; for any other sort
 * definition it comes from FallbackSortValue. Related point views are looked up in the legend's
 * data-point key map by _dataPointKey, and the plots these items touch are derived from those
 * views.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class SortableLegendItem
        : LegendItemBase
        , ILegendItem
        , ILegendItemData
        , ILegendShapeHost
        , ILegendColorHost
        , ISortValueProvider
    {
        public abstract AggregateValue _dataPointKey();

        public SortableLegendItem(ILegend legend, string name, IFormatter formatter)
            : base(legend, name, formatter)
        {
        }

        /// <summary>
        /// Returns null when there is no sort definition. It also returns null when no sort-value
        /// policy can be built from the plot area's plugin configs and the definition's plugins.
        /// </summary>
        public AggregateValue _getSortValue()
        {
            PluginCollection plugins;
            ILegendSortValueBuilder sortValueBuilder;
            ISortDefinition sortDefinition = _legend._getDefinition()._sortDefinition;
            if (sortDefinition != null)
            {
                if (sortDefinition is IAggregatedDataField)
                {
                    List<IPluginConfig> pluginConfigs = _legend._getDefinition()._getPlotDefinition()._getPlotAreaOption().plugins;
                    plugins = _legend._getDefinition()._pluginCollection;
                    sortValueBuilder = LegendItemSortValuePlugin._default()._buildLegendItemSortValuePolicy(pluginConfigs, plugins);
                    if (sortValueBuilder != null)
                        return sortValueBuilder._buildSortValue(this, sortDefinition);
                }
                else
                {
                    return FallbackSortValue();
                }
            }

            return null;
        }

        /// <summary>
        /// Returns null by default; subclasses such as RangeLegendItem supply their own value.
        /// </summary>
        protected virtual AggregateValue FallbackSortValue()
        {
            return null;
        }

        /// <summary>
        /// Plot definitions are taken from the related point views, and each is kept once, in the
        /// order it is first seen.
        /// </summary>
        public override List<IPlotDefinition2> _relatedPlotDefinition(IPlotView2 plotView)
        {
            List<IPlotDefinition2> plotDefinitions = new List<IPlotDefinition2>();
            using (List<IChartPointView>.Enumerator pointViews = _getRelatedPointViews().GetEnumerator())
                while (pointViews.MoveNext() != false)
                {
                    IPlotDefinition2 plotDefinition = pointViews.Current._getPlotView()._getDefinition();
                    if (ArrayExtensions.indexOf<IPlotDefinition2>(plotDefinitions, plotDefinition) == -1)
                    {
                        List<IPlotDefinition2> target = plotDefinitions;
                        IPlotDefinition2[] items = new IPlotDefinition2[ChartDataLoader.GetIntValue(1)];
                        items[ChartDataLoader.GetIntValue(0)] = plotDefinition;
                        ArrayExtensions.Push<IPlotDefinition2>(target, items);
                    }
                }

            return plotDefinitions;
        }

        public virtual List<IChartPointView> _getRelatedPointViews()
        {
            // A legend that hosts no key map, or has no entry for this key, gives a new empty list
            // instead of null.
            if (_legend is ILegendDataPointsMapHost)
            {
                List<IChartPointView> pointViews = (_legend as ILegendDataPointsMapHost)._dataPointKeysMap._get(_dataPointKey());
                if (pointViews != null)
                    return pointViews;
            }

            return new List<IChartPointView>();
        }
    }
}
