/*
 * Registry of converters that turn values into text. No built-in builders are preloaded, so only
 * builders that come from plugins take part. _textInfoConverter returns the first converter that a
 * resolved builder produces, or else the shared TextInfoConverter.
 */
using System.Collections.Generic;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class TextInfoConverterRegistry : PluginRegistryBase<IDataValueConverterBuilder>
	{
		private static TextInfoConverterRegistry instance;
		public const string _pluginType = "TextInfoConverterBuilder";
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public static TextInfoConverterRegistry _defaultBuildInTextInfoConverterBuilders()
		{
			if (instance == null)
			{
				instance = (new TextInfoConverterRegistry(new List<IDataValueConverterBuilder>(), "TextInfoConverterBuilder"));
			}
			return instance;
		}
		public TextInfoConverterRegistry(List<IDataValueConverterBuilder> builders, string pluginType) : base(builders, pluginType)
		{
		}
		/// <summary>
		/// Only plugins that implement IDataValueConverterBuilder are accepted; any other plugin
		/// maps to null.
		/// </summary>
		protected override IDataValueConverterBuilder CreateItem(IPlugin plugin)
		{
			if (plugin is IDataValueConverterBuilder)
			{
				return (plugin as IDataValueConverterBuilder);
			}
			return null;
		}
		public IDataValueConverter _textInfoConverter(List<IPluginConfig> configs = null, PluginCollection plugins = null)
		{
			foreach (PluginEntry<IDataValueConverterBuilder> entry in Resolve(configs, plugins))
			{
				// Each builder receives its own entry option. A builder that returns null is
				// skipped and the next one is tried.
				IDataValueConverter converter = entry.item._build(entry.option);
				if (converter != null)
				{
					return converter;
				}
			}
			// The fallback is used when no configs or plugins resolve, and when every resolved
			// builder returns null.
			return TextInfoConverter._buildInTextInfoConverter();
		}
	}
}
