/*
 * Keeps one lazily created registry of legend adopter builder hosts and picks the first adopter
 * they produce for a plot definition. CreateItem keeps only plugins that implement
 * ILegendAdopterBuilderHost. _legendAdopters resolves hosts against the given plugin configs and
 * collection, then asks each host in turn.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class LegendAdopterRegistry : PluginRegistryBase<ILegendAdopterBuilderHost>
	{
		#region Fields (2)

		private static LegendAdopterRegistry _instance;
		public const string _pluginType = "LegendAdopter";

		#endregion Fields

		#region Constructors (1)

		public LegendAdopterRegistry(List<ILegendAdopterBuilderHost> adopters, string type)
			: base(adopters, type)
		{
		}

		#endregion Constructors

		#region Methods (3)

		// Public Methods (2)

		public static LegendAdopterRegistry _defaultBuilders()
		{
			lock (typeof(LegendAdopterRegistry))
			{
				// The instance is created inside the type lock with an empty list, so every caller
				// gets the same registry.
				return _instance == null ? (_instance = new LegendAdopterRegistry(new List<ILegendAdopterBuilderHost>(), LegendAdopterRegistry._pluginType)) : _instance;
			}
		}

		public ILegendAdopter _legendAdopters(IPlotDefinition2 definition, List<IPluginConfig> plugins, PluginCollection pluginCollection)
		{
			foreach (var entry in Resolve(plugins, pluginCollection))
			{
				ILegendAdopter adopter = entry.item._buildLegendAdopter(definition);
				if (adopter != null)
					return adopter;
			}
			// Null when no resolved host returns an adopter, which includes the case where nothing
			// resolves.
			return null;
		}

		// Protected Methods (1)

		protected override ILegendAdopterBuilderHost CreateItem(IPlugin a)
		{
			return a is ILegendAdopterBuilderHost ? a as ILegendAdopterBuilderHost : null;
		}

		#endregion Methods
	}
}
