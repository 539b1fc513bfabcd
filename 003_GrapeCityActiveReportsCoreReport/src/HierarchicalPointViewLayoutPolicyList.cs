/*
 * Registry of layout policy builders, seeded with the sunburst and treemap policies and extendable
 * through plugins that the base registry resolves. The first builder that yields a non-null policy
 * for a plot view wins, so the resolution order decides precedence.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class HierarchicalPointViewLayoutPolicyList : PluginRegistryBase<IHierarchyPointLayoutPolicyBuilder>
	{
		private static HierarchicalPointViewLayoutPolicyList _buildInPolicies;
		public const string _pluginType = "HierarchicalPointViewLayoutPolicy";
		/// <summary>
		/// Synchronized so that concurrent first calls create only one shared list; later calls
		/// return the cached instance.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public static HierarchicalPointViewLayoutPolicyList _buildInHierarchicalPointViewLayoutPolicyBuilders()
		{
			if (_buildInPolicies == null)
			{
				_buildInPolicies = new HierarchicalPointViewLayoutPolicyList(new List<IHierarchyPointLayoutPolicyBuilder>()
				{
					CategoryPointViewLayoutPolicy._defaultPolicy,
					SeriesPointViewLayoutPolicy._defaultPolicy
				}, "HierarchicalPointViewLayoutPolicy");
			}
			return _buildInPolicies;
		}
		public HierarchicalPointViewLayoutPolicyList(List<IHierarchyPointLayoutPolicyBuilder> builtInPlugins, string pluginType) : base(builtInPlugins, pluginType)
		{
		}
		protected override IHierarchyPointLayoutPolicyBuilder CreateItem(IPlugin plugin)
		{
			return plugin is IHierarchyPointLayoutPolicyBuilder ? plugin as IHierarchyPointLayoutPolicyBuilder : null;
		}
		/// <summary>
		/// Returns null when no resolved builder accepts the plot view, for example a plot that is
		/// neither sunburst nor treemap when only the built-in builders are present.
		/// </summary>
		public IHierarchyPointLayoutPolicy hierarchicalPointViewLayoutPolicy(IPlotViewBase plotView, List<IPluginConfig> labelDefinitions, PluginCollection settings = null)
		{
			foreach (PluginEntry<IHierarchyPointLayoutPolicyBuilder> builder in Resolve(labelDefinitions, settings))
			{
				var pointViewLayoutPolicy = builder.item._buildHierarchicalPointViewLayoutPolicy(plotView);
				if (pointViewLayoutPolicy != null)
					return pointViewLayoutPolicy;
			}
			return null;
		}
	}
}
