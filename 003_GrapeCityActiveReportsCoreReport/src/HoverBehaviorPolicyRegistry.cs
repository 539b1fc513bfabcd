/*
 * Keeps one lazily created, shared registry of hover behaviour policy builders and chooses a
 * policy for a plot. CreateItem keeps only plugins implementing IHoverBehaviorPolicyBuilder and
 * returns null for others. _hoverBehaviorPolicy asks each entry from the inherited Resolve to
 * build a policy for the plot and returns the first non-null one, so entry order decides the
 * winner. It never returns null: with no entries or only null results it falls back to
 * DefaultHoverBehaviorPolicy._defaultPolicy.
 */
using System.Collections.Generic;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class HoverBehaviorPolicyRegistry: PluginRegistryBase<GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IHoverBehaviorPolicyBuilder>
	{
		public const string _pluginType = "HoverBehaviorPolicy";
		private static GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.HoverBehaviorPolicyRegistry _instance;
		
		/// <summary>
		/// Synchronized makes the null check and assignment atomic across threads, so every caller
		/// receives the same registry.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public static GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.HoverBehaviorPolicyRegistry _defaultBuildInHoverBehaviorPolicyPlugins()
		{
			if (_instance == null)
			{
				_instance = new GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.HoverBehaviorPolicyRegistry( new System.Collections.Generic.List<GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IHoverBehaviorPolicyBuilder>( ), "_inner" );
			}
			return _instance;
		}
		public HoverBehaviorPolicyRegistry(System.Collections.Generic.List<GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IHoverBehaviorPolicyBuilder> builders, string name): base(builders, name)
		{}
		protected override GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IHoverBehaviorPolicyBuilder CreateItem(IPlugin plugin)
		{
			if (plugin is GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IHoverBehaviorPolicyBuilder)
			{
				return plugin as GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IHoverBehaviorPolicyBuilder;
			}
			return null;
		}
		public GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IVisualOrderPolicy _hoverBehaviorPolicy(GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IPlotDefinition2 plot, System.Collections.Generic.List<IPluginConfig> configs, PluginCollection plugins = null)
		{
			foreach (GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.PluginEntry<GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IHoverBehaviorPolicyBuilder> entry in Resolve( configs, plugins ))
			{
				GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IVisualOrderPolicy policy;
				policy = entry.item._buildHoverBehaviorPolicy( plot );
				// A null policy hands the plot on to the next builder.
				if (policy != null)
				{
					return policy;
				}
			}
			// The fallback is one shared instance, so callers get the same object every time
			// rather than a policy per plot.
			return GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.DefaultHoverBehaviorPolicy._defaultPolicy;
		}
	} // HoverBehaviorPolicyRegistry
} // GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
