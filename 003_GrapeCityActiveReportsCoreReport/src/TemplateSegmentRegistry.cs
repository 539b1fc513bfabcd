/*
 * Registry of template segment builders. It is preloaded with TemplateSegmentBuilder and
 * DefaultTemplateSegmentBuilder, in that order, and can be extended with plugins that implement
 * the builder interface. _templateSegment asks each resolved builder in turn and falls back to an
 * empty literal segment, so it never returns null.
 */
using System.Collections.Generic;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class TemplateSegmentRegistry : PluginRegistryBase<ITemplateSegmentBuilder>
	{
		private static TemplateSegmentRegistry instance;
		public const string _pluginType = "TemplateSegmentBuilder";
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public static TemplateSegmentRegistry _defaultBuildInTemplateSegmentBuilders()
		{
			if (instance == null)
			{
				// The singleton is created on first access under the method lock.
				instance = (new TemplateSegmentRegistry(new List<ITemplateSegmentBuilder> { TemplateSegmentBuilder._defaultTemplateSegmentBuilder(), DefaultTemplateSegmentBuilder._defaultTemplateSegmentBuilder() }, "TemplateSegmentBuilder"));
			}
			return instance;
		}
		public TemplateSegmentRegistry(List<ITemplateSegmentBuilder> builders, string pluginType) : base(builders, pluginType)
		{
		}
		/// <summary>
		/// A plugin becomes a builder only if it implements ITemplateSegmentBuilder; any other
		/// plugin maps to null.
		/// </summary>
		protected override ITemplateSegmentBuilder CreateItem(IPlugin plugin)
		{
			if (plugin is ITemplateSegmentBuilder)
			{
				return (plugin as ITemplateSegmentBuilder);
			}
			return null;
		}
		/// <summary>
		/// The builders are tried in the order Resolve yields them, and the first non-null segment
		/// is returned. When every builder declines, the result is a literal segment of the empty
		/// string.
		/// </summary>
		public ITemplateSegment _templateSegment(string template, string format, List<IPluginConfig> configs = null, PluginCollection plugins = null)
		{
			ITemplateSegment segment = null;
			foreach (PluginEntry<ITemplateSegmentBuilder> entry in Resolve(configs, plugins))
			{
				segment = entry.item.buildTemplateSegment(template, format);
				if (segment != null)
				{
					return segment;
				}
			}
			return (new LiteralTemplateSegment(""));
		}
	}
}
