/*
 * Registry of plugins that supply legend sort value policies. The shared default instance is
 * created lazily with no built-in hosts and the "LegendItemSortValue" plugin type. CreateItem
 * keeps only plugins that implement the host interface. _buildLegendItemSortValuePolicy asks each
 * resolved host in turn for a policy and returns the first non-null one.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
#pragma warning disable CS1591
    internal class LegendItemSortValuePlugin : PluginRegistryBase<ILegendSortValuePolicyHost>
    {
        static LegendItemSortValuePlugin _defaultLegendItemSortValuePolicyBuilders;
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static LegendItemSortValuePlugin _default()
        {
            if (_defaultLegendItemSortValuePolicyBuilders == null)
            {
                // The list starts empty, so any host has to come through what Resolve returns for
                // the given configs and plugin collection.
                _defaultLegendItemSortValuePolicyBuilders = new LegendItemSortValuePlugin(new List<ILegendSortValuePolicyHost>(), "LegendItemSortValue");
            }

            return _defaultLegendItemSortValuePolicyBuilders;
        }

        /// <summary>
        /// Same text as the plugin type passed to the default instance.
        /// </summary>
        public const string _pluginType = "LegendItemSortValue";

        public LegendItemSortValuePlugin(List<ILegendSortValuePolicyHost> builders,
            string pluginType) : base(builders, pluginType)
        {
        }

        protected override ILegendSortValuePolicyHost CreateItem(IPlugin builder)
        {
            // A plugin that is not a sort value policy host becomes null here.
            if (builder is ILegendSortValuePolicyHost)
            {
                return builder as ILegendSortValuePolicyHost;
            }
            else
            {
                return null;
            }
        }

        public ILegendSortValueBuilder _buildLegendItemSortValuePolicy(List<IPluginConfig> opts,
            PluginCollection pm)
        {
            foreach (var i in Resolve(opts, pm))
            {
                var p = i.item._buildSortValuePolicy();
                if (p != null)
                {
                    return p;
                }
            }

            // Null when there are no resolved hosts or every host returned null.
            return null;
        }
    }
}
