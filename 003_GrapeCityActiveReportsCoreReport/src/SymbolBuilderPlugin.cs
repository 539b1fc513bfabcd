/*
 * Registry of symbol definition builders: a lazily created shared default starting with an empty
 * builder list, a filter that admits only plugins implementing the builder interface, and a method
 * that turns resolved configs into definitions.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class SymbolBuilderPlugin : PluginRegistryBase<ISymbolDefinitionBuilder>
	{
		private static SymbolBuilderPlugin defaultInstance;

		public const string _pluginType = "Symbol";

		/// <summary>
		/// Synchronized, so concurrent first calls create only one default instance.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public static SymbolBuilderPlugin _defaultBuildinSymbolDefinitionBuilders()
		{
			if (defaultInstance == null)
			{
				defaultInstance = new SymbolBuilderPlugin(new List<ISymbolDefinitionBuilder>(), "Symbol");
			}
			return defaultInstance;
		}

		public SymbolBuilderPlugin(List<ISymbolDefinitionBuilder> builders, string pluginType)
			: base(builders, pluginType)
		{
		}

		protected override ISymbolDefinitionBuilder CreateItem(IPlugin plugin)
		{
			if (plugin is ISymbolDefinitionBuilder)
			{
				return plugin as ISymbolDefinitionBuilder;
			}
			return null;
		}

		public List<ISymbolDefinition> _symbolDefinitions(List<IPluginConfig> configs, PluginCollection plugins = null)
		{
			List<ISymbolDefinition> list = new List<ISymbolDefinition>();
			// The base class resolves configs against plugins; each resolved builder is asked for
			// a new definition, null results are dropped, and the resolved order is kept.
			foreach (PluginEntry<ISymbolDefinitionBuilder> entry in Resolve(configs, plugins))
			{
				ISymbolDefinition definition = entry.item.buildSymbolDefinition();
				if (definition != null)
				{
					ArrayExtensions.Push<ISymbolDefinition>(list, new ISymbolDefinition[] { definition });
				}
			}
			return list;
		}
	}
}
