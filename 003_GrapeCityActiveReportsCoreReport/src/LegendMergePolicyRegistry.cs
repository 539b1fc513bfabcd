/*
 * Registry of plugins that build legend merge policies, with one shared default instance that is
 * created lazily. _legendMergePolicies resolves the configured plugins and asks each one to build
 * a policy for the given legends. It keeps the non-null results in the order Resolve returns them.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendMergePolicyRegistry : PluginRegistryBase<ILegendMergePolicyBuilderHost>
    {
        public const string _pluginType = "LegendMergePolicy";

        private static LegendMergePolicyRegistry __defaultBuildInLegendMergePolicies;

        /// <summary>
        /// Synchronized, so concurrent first calls cannot create two default registries, and the
        /// default starts with an empty plugin list.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public static LegendMergePolicyRegistry _defaultBuildInLegendMergePolicies()
        {
            if (__defaultBuildInLegendMergePolicies == null)
            {
                __defaultBuildInLegendMergePolicies = new LegendMergePolicyRegistry(new System.Collections.Generic.List<ILegendMergePolicyBuilderHost>(), "!_defaultBuildInLegendMergePolicyManagerKey");
            }
            return __defaultBuildInLegendMergePolicies;
        }

        public LegendMergePolicyRegistry(System.Collections.Generic.List<ILegendMergePolicyBuilderHost> plugins, string key)
            : base(plugins, key)
        {
        }

        protected override ILegendMergePolicyBuilderHost CreateItem(IPlugin plugin)
        {
            // A plugin of any other kind maps to null instead of throwing.
            if (plugin is ILegendMergePolicyBuilderHost)
            {
                return plugin as ILegendMergePolicyBuilderHost;
            }
            return default;
        }

        public System.Collections.Generic.List<ILegendMergePolicy> _legendMergePolicies(System.Collections.Generic.List<ILegend> axes, System.Collections.Generic.List<IPluginConfig> rows, PluginCollection pluginSource = default)
        {
            var result = new System.Collections.Generic.List<ILegendMergePolicy>();
            // Resolve receives the plugin configurations and the optional plugin collection, and
            // each resolved entry's item is a builder host.
            foreach (var entry in this.Resolve(rows, pluginSource))
            {
                var legendMergePlugin = entry.item._buildLegendMergePolicy(axes);
                // A builder can decline by returning null, and such entries are skipped, so the
                // result can be shorter than the resolved list or even empty.
                if (legendMergePlugin != null)
                {
                    ArrayExtensions.Push(result, new ILegendMergePolicy[] { legendMergePlugin });
                }
            }
            return result;
        }
    }
}
