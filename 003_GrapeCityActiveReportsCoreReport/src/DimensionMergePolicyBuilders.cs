/*
 * Keeps a lazily created, shared registry of dimension-merge builders and picks a merger for a set
 * of dimensions. The first resolved builder whose merger is non-null and accepts the dimensions
 * through _canMerge wins; otherwise null is returned.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    internal class DimensionMergePolicyBuilders : PluginRegistryBase<IPointMergerBuilder>
    {
        private static DimensionMergePolicyBuilders defaultInstance;
        public const string _pluginType = "DimensionMerge";

        /// <summary>
        /// This is synchronized on the type, so concurrent first calls create only one instance,
        /// which starts with an empty builder list.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static DimensionMergePolicyBuilders _defaultBuildInDimensionMergePolicyBuilders()
        {
            if (defaultInstance == null)
            {
                defaultInstance = new DimensionMergePolicyBuilders(new List<IPointMergerBuilder>(), "0112d68f-74f9-4d5c-929c-cfdf811f0c29");
            }

            return defaultInstance;
        }

        public DimensionMergePolicyBuilders(List<IPointMergerBuilder> builders, string id) : base(builders, id)
        {
        }

        protected override IPointMergerBuilder CreateItem(IPlugin plugin)
        {
            // Plugins of any other kind map to null.
            return plugin is IPointMergerBuilder ? plugin as IPointMergerBuilder : null;
        }

        public IPointMerger _dimensionMergePolicy(List<IDimension> dimensions, List<IPluginConfig> configs, PluginCollection plugins = null)
        {
            foreach (var entry in Resolve(configs, plugins))
            {
                var merger = entry.item._build(dimensions);

                if (merger != null && merger._canMerge(dimensions))
                {
                    return merger;
                }
            }

            return null;
        }
    }
}
