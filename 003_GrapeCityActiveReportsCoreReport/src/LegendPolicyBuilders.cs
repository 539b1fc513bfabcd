/*
 * Registers builders of legend data-point policies and picks a policy for a legend from the
 * plugins resolved for it. The shared instance is created on first request, under a synchronized
 * method, with an empty builder list.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendPolicyBuilders : PluginRegistryBase<ILegendDataPointsPolicyBuilderHost>
    {
        public LegendPolicyBuilders(List<ILegendDataPointsPolicyBuilderHost> builders, string build) : base(builders, build)
        {
        }

        private static LegendPolicyBuilders _; public const string _pluginType = "Compatible";

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static LegendPolicyBuilders _defaultBuildInLegendDataPointsPolicyBuilders()
        {
            if ((_ == null))
            {
                _ = new LegendPolicyBuilders(new List<ILegendDataPointsPolicyBuilderHost>()
                {
                }, QueryInterface.COMPATIBLE);
            }

            return _;
        }

        protected override ILegendDataPointsPolicyBuilderHost CreateItem(IPlugin n)
        {
            // Plugins that are not policy builder hosts map to null.
            if ((!(n as ILegendDataPointsPolicyBuilderHost == null)))
            {
                return n as ILegendDataPointsPolicyBuilderHost;
            }

            return null;
        }

        public ILegendDataPointsPolicy _dataPointsPolicy(ILegend legend, List<IPluginConfig> def, PluginCollection pluginCollection)
        {
            foreach (var item in Resolve(def, pluginCollection))
            {
                var _ = item.item._buildDataPointsPolicy(legend);
                if ((!(_ == null)))
                {
                    return _;
                }
            }

            // When no resolved builder produces a policy, the shared container component policy is
            // returned, so the result is never null.
            return LegendContainerComponentDataPointsPolicy._legendDataPointsPolicy;
        }
    }
}
