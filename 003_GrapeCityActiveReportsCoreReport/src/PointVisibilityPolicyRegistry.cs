/*
 * Keeps one lazily created, shared registry of point visibility policy builders and chooses a
 * policy for a plot view. CreateItem keeps only plugins implementing IPointVisibilityPolicyBuilder
 * and returns null for others. pointVisibilityPolicy asks each entry from the inherited Resolve to
 * build a policy for the plot view and returns the first non-null one, so entry order decides
 * which builder wins. Unlike the hover registry there is no default policy here.
 */
using System.Collections.Generic;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class PointVisibilityPolicyRegistry: PluginRegistryBase<GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IPointVisibilityPolicyBuilder>
	{
		public const string _pluginType = "PointVisibilityPolicy";
		private static GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.PointVisibilityPolicyRegistry _instance;
		
		/// <summary>
		/// Synchronized makes the null check and assignment atomic across threads, so concurrent
		/// first callers share one registry.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public static GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.PointVisibilityPolicyRegistry _buildInPointVisibilityPolicyBuilders()
		{
			if (_instance == null)
			{
				_instance = new GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.PointVisibilityPolicyRegistry( new System.Collections.Generic.List<GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IPointVisibilityPolicyBuilder>( ), "_inner" );
			}
			return _instance;
		}
		public PointVisibilityPolicyRegistry(System.Collections.Generic.List<GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IPointVisibilityPolicyBuilder> builders, string name): base(builders, name)
		{}
		protected override GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IPointVisibilityPolicyBuilder CreateItem(IPlugin plugin)
		{
			if (plugin is GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IPointVisibilityPolicyBuilder)
			{
				return plugin as GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IPointVisibilityPolicyBuilder;
			}
			return null;
		}
		public GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IPointVisibilityPolicy pointVisibilityPolicy(GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IPlotViewBase plotView, System.Collections.Generic.List<IPluginConfig> configs, PluginCollection plugins = null)
		{
			foreach (GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.PluginEntry<GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IPointVisibilityPolicyBuilder> entry in Resolve( configs, plugins ))
			{
				GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IPointVisibilityPolicy policy;
				policy = entry.item._buildPointVisibilityPolicy( plotView );
				// A null policy means the next entry is asked.
				if (policy != null)
				{
					return policy;
				}
			}
			// With no entries or only null results the caller receives null and must handle it.
			return null;
		}
	} // PointVisibilityPolicyRegistry
} // GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
