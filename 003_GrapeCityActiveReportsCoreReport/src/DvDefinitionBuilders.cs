/*
 * Keeps one shared registry of plugins that can build chart definitions, and turns a chart spec
 * into a definition by asking them in turn. CreateItem admits only plugins implementing
 * IDvDefinitionBuilder.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class DvDefinitionBuilders : PluginRegistryBase<IDvDefinitionBuilder>
    {
		private static DvDefinitionBuilders instance;
		public const string _pluginType = "Dv";
		/// <summary>
		/// Synchronized serializes concurrent first calls, so only one registry is created; it
		/// starts with no builders.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)] public static DvDefinitionBuilders _buildInDvDefinitionBuilders()
		{
			if (instance == null)
			{
				instance = new DvDefinitionBuilders(new List<IDvDefinitionBuilder>(), TextResources.DecodeText("", 60242));
			}
			return instance;
		}
		public DvDefinitionBuilders(List<IDvDefinitionBuilder> builders, string registryName) : base(builders, registryName)
		{
		}
		protected override IDvDefinitionBuilder CreateItem(IPlugin plugin)
		{
			if (plugin is IDvDefinitionBuilder)
			{
				return plugin as IDvDefinitionBuilder;
			}
			return null;
		}
		public IDvDefinition _dvDefinition(IChartSpec spec, IDataSourceCollection dataSources, IImageInfoBuilder imageInfoBuilder, List<IPluginConfig> configs, PluginCollection plugins)
		{
			var entries = Resolve(configs, plugins);
			// The first entry that returns a definition wins and later entries are not asked; null
			// means no builder produced one.
			foreach (PluginEntry<IDvDefinitionBuilder> entry in entries)
			{
				var definition = entry.item._buildDvDefinition(spec, dataSources, plugins, imageInfoBuilder);
				if (definition != null)
				{
					return definition;
				}
			}
			return null;
		}
	}
}
