/*
 * Registry of legend item sorter builders. Its shared default is built with ValueSortingPolicy
 * listed before TitleSortingPolicy under the "LegendItemSortingPolicy" plugin type.
 * itemizedLegendSorter asks each resolved host to build a sorter for the legend definition and
 * returns the first non-null one. ValueSortingPolicy accepts chart legend containers and
 * LegendModel2; TitleSortingPolicy accepts itemized legends.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
#pragma warning disable CS1591
    internal class LegendItemSortingPolicyPlugin : PluginRegistryBase<ILegendItemSorterBuilderHost>
    {
        static LegendItemSortingPolicyPlugin _defaultBuilders;
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static LegendItemSortingPolicyPlugin _defaultBuildInLegendItemSortingPolicyBuilders()
        {
            if (_defaultBuilders == null)
            {
                _defaultBuilders = new LegendItemSortingPolicyPlugin(new List<ILegendItemSorterBuilderHost> { ValueSortingPolicy._defaultLegendItemSortingPolicy, TitleSortingPolicy._defaultLegendItemSortingPolicy }, "LegendItemSortingPolicy");
            }

            return _defaultBuilders;
        }

        public const string _pluginType = "LegendItemSortingPolicy";

        public LegendItemSortingPolicyPlugin(List<ILegendItemSorterBuilderHost> builders,
            string pluginType) : base(builders, pluginType)
        {
        }

        protected override ILegendItemSorterBuilderHost CreateItem(IPlugin builder)
        {
            // Plugins that are not sorter builder hosts map to null.
            if (builder is ILegendItemSorterBuilderHost)
            {
                return builder as ILegendItemSorterBuilderHost;
            }
            else
            {
                return null;
            }
        }

        public ILegendItemSorter itemizedLegendSorter(ILegend definition,
            List<IPluginConfig> opts,
            PluginCollection pm = null)
        {
            foreach (var i in Resolve(opts, pm))
            {
                var sorter = i.item.build(definition);
                if (sorter != null)
                {
                    return sorter;
                }
            }

            // The fallback means this method returns the title sorter rather than null when no
            // host produces a sorter.
            return TitleSortingPolicy._defaultLegendItemSortingPolicy;
        }
    }
}
