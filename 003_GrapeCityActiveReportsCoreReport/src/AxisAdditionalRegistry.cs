/*
 * Keeps one lazily created, shared registry of axis style appliers and runs every applier that the
 * inherited Resolve yields for a set of plugin configs. CreateItem accepts a plugin only when it
 * implements IStyleApplier, so any other plugin becomes a null item. _applyAxisViewAddtional hands
 * the same axis view, the full list of axis views and each entry's own option to each resolved
 * applier in turn.
 */
using System.Collections.Generic;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class AxisAdditionalRegistry: PluginRegistryBase<GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IStyleApplier>
	{
		public const string _pluginType = "AxisAddtional";
		private static GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.AxisAdditionalRegistry _instance;
		
		/// <summary>
		/// Synchronized locks on the type for a static method, so two threads calling at once
		/// cannot both see null and receive different instances.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public static GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.AxisAdditionalRegistry _buildInAxisAddtionals()
		{
			if (_instance == null)
			{
				_instance = new GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.AxisAdditionalRegistry( new System.Collections.Generic.List<GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IStyleApplier>( ), "_inner" );
			}
			return _instance;
		}
		public AxisAdditionalRegistry(System.Collections.Generic.List<GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IStyleApplier> appliers, string name): base(appliers, name)
		{}
		protected override GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IStyleApplier CreateItem(IPlugin plugin)
		{
			if (plugin is GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IStyleApplier)
			{
				return plugin as GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IStyleApplier;
			}
			return null;
		}
		public void _applyAxisViewAddtional(GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IAxisView axisView, System.Collections.Generic.List<GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IAxisView> axisViews, System.Collections.Generic.List<IPluginConfig> configs, PluginCollection plugins = null)
		{
			foreach (GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.PluginEntry<GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IStyleApplier> entry in Resolve( configs, plugins ))
			{
				// Nothing is collected from the appliers; each acts on axisView through its own
				// apply, and the option travels with the entry it came from.
				var  applier = entry.item;
				applier.apply(axisView, axisViews, entry.option);
			}
		}
	} // AxisAdditionalRegistry
} // GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
