/*
 * Keeps one lazily created, shared registry of calculation-engine builders and picks an engine by
 * asking the resolved builders in turn. CreateItem keeps only plugins that implement
 * ICalculationEngineBuilder and yields null for the rest. _calculationEngine walks the entries
 * from the inherited Resolve for the given configs and plugins, passes the name and identity
 * resolver to each builder, and returns the first non-null engine. The order in which Resolve
 * yields entries therefore decides which builder wins when several can build the same name.
 */
using System.Collections.Generic;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class CalculationEngineRegistry: PluginRegistryBase<GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ICalculationEngineBuilder>
	{
		public const string _pluginType = "CalculationEngine";
		private static GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.CalculationEngineRegistry _instance;
		
		/// <summary>
		/// Synchronized makes the null check and the assignment one step across threads; without it
		/// two first callers could each create and receive a different registry.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public static GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.CalculationEngineRegistry _defaultBuildInCalculationEngineBuilders()
		{
			if (_instance == null)
			{
				_instance = new GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.CalculationEngineRegistry( new System.Collections.Generic.List<GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ICalculationEngineBuilder>( ), "_inner" );
			}
			return _instance;
		}
		public CalculationEngineRegistry(System.Collections.Generic.List<GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ICalculationEngineBuilder> builders, string name): base(builders, name)
		{}
		protected override GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ICalculationEngineBuilder CreateItem(IPlugin plugin)
		{
			if (plugin is GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ICalculationEngineBuilder)
			{
				return plugin as GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ICalculationEngineBuilder;
			}
			return null;
		}
		public GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ICalculationEngine _calculationEngine(string name, GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IIdentityResolver resolver, System.Collections.Generic.List<IPluginConfig> configs, PluginCollection plugins = null)
		{
			foreach (GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.PluginEntry<GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ICalculationEngineBuilder> entry in Resolve( configs, plugins ))
			{
				GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ICalculationEngine engine;
				engine = entry.item.buildCalculationEngine( name, resolver );
				// A null result passes the request on to the next entry.
				if (engine != null)
				{
					return engine;
				}
			}
			// Reached when the configs resolve to no entries or every builder returned null, so
			// callers must handle a null engine.
			return null;
		}
	} // CalculationEngineRegistry
} // GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
